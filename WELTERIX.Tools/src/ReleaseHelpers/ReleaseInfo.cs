/*
 * Derives a version string and release date from an assembly, by default the entry assembly, with
 * a scheme chosen by the framework value. Each constructor computes both values once, and Version
 * and ReleasedDate cannot be changed afterwards from outside the class.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using WELTERIX.Definition;

namespace WELTERIX.Tools.ReleaseHelpers
{
  public class ReleaseInfo
  {
    public string Version { get; private set; }
    public DateTime ReleasedDate { get; private set; }
    Assembly Assembly { get; set; } = Assembly.GetEntryAssembly();
    public ReleaseInfo(FrameworkVersion_Values frameworkVersion)
    {
      SetReleaseDateAndVersion(frameworkVersion);
    }
    public ReleaseInfo(Assembly assembly, FrameworkVersion_Values frameworkVersion)
    {
      // Replaces the entry-assembly default before the values are computed.
      Assembly = assembly;
      SetReleaseDateAndVersion(frameworkVersion);
    }
    private void SetReleaseDateAndVersion(FrameworkVersion_Values frameworkVersion)
    {
      switch (frameworkVersion)
      {
        case FrameworkVersion_Values.Framework461:
          Version version = Assembly.GetName().Version;

          // Build counts days since 2000-01-01 and Revision counts two-second units, so Build 100
          // and Revision 3600 give 2000-04-10 02:00:00.
          DateTime dt1 = new DateTime(2000, 1, 1);
          dt1 = dt1.AddDays(version.Build);
          dt1 = dt1.AddSeconds(version.Revision * 2);

          ReleasedDate = dt1;
          Version = version.ToString();
          break;
        case FrameworkVersion_Values.Corev1:
        case FrameworkVersion_Values.Corev2:
          //get from assembly
          var assemblyVersion = new Version(FileVersionInfo.GetVersionInfo(Assembly.Location).FileVersion);
          var fi = new FileInfo(Assembly.Location);
          DateTime lwt = fi.LastWriteTime;
          // Rebuilds build and revision in that same scheme from the file's last write time,
          // keeping the file version's major and minor parts.
          var version_string = new Version(assemblyVersion.Major,
                                                                      assemblyVersion.Minor,
                                                                      (lwt - new DateTime(2000, 1, 1)).Days,
                                                                      (int)new System.TimeSpan(lwt.Hour, lwt.Minute, lwt.Second).TotalSeconds / 2).ToString();
          ReleasedDate = lwt;
          Version = version_string;
          break;
        default:
          // Any other framework value throws.
          throw new NotImplementedException(string.Format("{0} not implemented yet", frameworkVersion));
      }
    }
  }
}

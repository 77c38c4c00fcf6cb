using WELTERIX.Tools.ValueTypes;
using System.Web.UI.WebControls;

namespace WELTERIX.Tools.AspNet
{
    public static class GridViewHelper
    {
        /// <summary>
        /// This return the grid view row index
        /// </summary>
        public static int FindIndexByDataKey(this GridView gv, int key)
        {
            for (int i = 0; i < gv.DataKeys.Count; i = i + 1)
            {
                if (gv.DataKeys[i].Value.ToString().ToInt() == key)
                    return i;
            }

            return -1;
        }

        public static int FindIndexByDataKey(this GridView gv, string key)
        {
            for (int i = 0; i < gv.DataKeys.Count; i = i + 1)
            {
                if (gv.DataKeys[i].Value.ToString() == key)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Compares with object.Equals, so a boxed value matches a data key equal in content.
        /// </summary>
        public static int FindIndexByDataKey(this GridView gv, object key)
        {
            for (int i = 0; i < gv.DataKeys.Count; i = i + 1)
            {
                if (object.Equals(gv.DataKeys[i].Value, key))
                    return i;
            }

            return -1;
        }
    }
}

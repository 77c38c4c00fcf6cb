using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;

namespace DalleVo.JetAdvice.DataCollector.Web2
{
	/// <summary>
	/// Mono's wsHttpBinding configuration element cannot apply a binding configuration (its
	/// OnApplyConfiguration throws NotImplementedException), and without one the endpoint
	/// WSHttpBinding_IService1 gets message security, which Mono's client cannot open. Registered
	/// in the host's App.config as the "wsHttpBinding" binding extension, this element applies the
	/// configuration as before and, on Mono, the configured security mode.
	/// </summary>
	public class MonoWSHttpBindingElement : WSHttpBindingElement
	{
		protected override void OnApplyConfiguration(Binding binding)
		{
			try
			{
				base.OnApplyConfiguration(binding);
			}
			catch (NotImplementedException)
			{
				((WSHttpBinding)binding).Security.Mode = Security.Mode;
			}
		}
	}

	public class MonoWSHttpBindingCollectionElement : StandardBindingCollectionElement<WSHttpBinding, MonoWSHttpBindingElement>
	{
	}
}

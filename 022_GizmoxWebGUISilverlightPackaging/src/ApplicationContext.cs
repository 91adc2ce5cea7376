/*
 * Holds one process-wide context that pairs the tool settings read at startup with the
 * configuration of the application being packaged. The first instance built registers itself as
 * Current, and other code reads settings through that static. Reset empties the slot so that a
 * later instance can register.
 */
using Gizmox.WebGUI.Silverlight.Packaging.Configuration;
using Gizmox.WebGUI.Silverlight.Packaging.ToolConfiguration;

namespace Gizmox.WebGUI.Silverlight.Packaging
{
		public class ApplicationContext
		{
				private Configuration.Application mobjConfiguration;
				private ToolConfiguration.ToolConfig mobjToolConfiguration;
				/// <summary>
				/// Static slot behind Current; only a constructor call made while it is empty fills
				/// it.
				/// </summary>
				private static ApplicationContext mobjApplicationContext;

				internal ApplicationContext(ToolConfiguration.ToolConfig objToolConfiguration, Configuration.Application objConfiguration)
				{
						// When a context is already registered, the new instance keeps both fields
						// null and Current still points at the earlier instance.
						if (mobjApplicationContext == null)
						{
								mobjConfiguration = objConfiguration;
								mobjToolConfiguration = objToolConfiguration;
								mobjApplicationContext = this;
						}
				}

				public static ApplicationContext Current
				{
						get
						{
								return mobjApplicationContext;
						}
				}

				public string ConfigurationFile
				{
						get
						{
								// Example: an ApplicationDir of C:\Work\App gives
								// C:\Work\App\Properties\Deployment.config, and a null
								// ApplicationDir formats as empty text, giving
								// \Properties\Deployment.config.
								return string.Format(@"{0}\Properties\Deployment.config", mobjConfiguration.ApplicationDir);
						}
				}

				public Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application Configuration
				{
						get
						{
								return mobjConfiguration;
						}
						set
						{
								mobjConfiguration = value;
						}
				}

				public Gizmox.WebGUI.Silverlight.Packaging.ToolConfiguration.ToolConfig ToolConfiguration
				{
						get
						{
								return mobjToolConfiguration;
						}
						set
						{
								mobjToolConfiguration = value;
						}
				}

				/// <summary>
				/// Clears the shared slot as well as this instance's fields, so the next
				/// constructor call becomes Current.
				/// </summary>
				public void Reset()
				{
						mobjApplicationContext = null;
						mobjConfiguration = null;
						mobjToolConfiguration = null;
				}
		}
}

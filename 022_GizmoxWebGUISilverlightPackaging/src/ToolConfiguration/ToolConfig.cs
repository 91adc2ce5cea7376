/*
 * Reads the packager's own settings section. ConfigHandler turns the section element into a
 * ToolConfig, whose constructor loads the default packages and resolves two SDK folders, asks the
 * user with a folder dialog when a folder is missing, and saves that choice back into the
 * executable's .config file. The folder paths live in static fields, so the static
 * ReplaceParameter and ReplaceParameters methods see whatever the latest constructor stored and
 * need one to have run first. ReplaceParameters swaps $NAME$ placeholders in package names and
 * assembly paths, and LoadAssemblyData then opens each assembly file to record its identity,
 * dropping the entries that fail.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Gizmox.WebGUI.Silverlight.Packaging.Configuration;

namespace Gizmox.WebGUI.Silverlight.Packaging.ToolConfiguration
{
		/// <summary>
		/// As an IConfigurationSectionHandler, the configuration system calls Create with the
		/// section's XML node when this section is requested.
		/// </summary>
		internal class ConfigHandler : System.Configuration.IConfigurationSectionHandler
		{
				public object Create(object objParent, object objConfigContext, System.Xml.XmlNode objSection)
				{
						return new ToolConfig( ((System.Xml.XmlElement) objSection));
				}
		}

		public class ToolConfig
		{
				/// <summary>
				/// Filled only from the Packages element, with a new Package object built for each
				/// child element.
				/// </summary>
				private List<Gizmox.WebGUI.Silverlight.Packaging.Configuration.Package> mobjDefaultPackages = new List<Gizmox.WebGUI.Silverlight.Packaging.Configuration.Package>();
				/// <summary>
				/// Static, so all instances and the static replacement methods share one value, and
				/// each constructor run overwrites it.
				/// </summary>
				private static string mstrGizmoxSilverlightDefault;
				private static string mstrWindowsSilverlightDefault;

				/// <summary>
				/// Constructor
				/// </summary>
				public ToolConfig(System.Xml.XmlElement objSection)
				{
						// directories
						System.Xml.XmlElement objDirectories = objSection.SelectSingleNode("Directories") as System.Xml.XmlElement;


						//packages
						System.Xml.XmlElement objPackages = objSection.SelectSingleNode("Packages") as System.Xml.XmlElement;
						System.Xml.XmlElement objPackage;
						Package objPack;
						Configuration.Assembly objAssembly;

						// tool configuration file, updated when the user selects a folder
						bool blnConfigChanged = false;
						// The whole .config file is loaded a second time as a plain XmlDocument so
						// that folder choices can be written back. The stream is closed right
						// after loading, before the same file may be rewritten at the end.
						System.Xml.XmlDocument objConfigDocument = null;
						System.IO.FileStream objConfigStream = null;
						objConfigStream = System.IO.File.OpenRead(System.Windows.Forms.Application.ExecutablePath + ".config");
						objConfigDocument = new System.Xml.XmlDocument();
						// With no resolver, loading does not fetch external DTDs or entities that
						// the file references.
						objConfigDocument.XmlResolver = null;
						objConfigDocument.Load(objConfigStream);
						objConfigStream.Close();

						// A missing Packages element leaves the default package list empty.
						if (objPackages != null)
						{
								foreach (System.Xml.XmlElement objXElem in objPackages.SelectNodes("*"))
								{
										objPackage = (System.Xml.XmlElement)objXElem;
										// The type text is parsed case-insensitively, so differing
										// letter case still matches a member name. An unknown name
										// makes Enum.Parse throw and ends construction.
										objPack = new Package(objPackage.GetAttribute("name"), (PackageType)Enum.Parse(typeof(PackageType), objPackage.GetAttribute("type"), true));
										// Every child element of a package is taken as an
										// assembly element; other nodes are skipped.
										foreach (System.Xml.XmlElement objXassembly in objPackage.SelectNodes("*"))
										{
												// An absent name or path attribute becomes an empty
												// string, because GetAttribute returns empty text
												// for missing attributes.
												objAssembly = new Configuration.Assembly(objXassembly.GetAttribute("name"), objXassembly.GetAttribute("path"), (AssemblyType)Enum.Parse(typeof(AssemblyType), objXassembly.GetAttribute("type"), true));
												objPack.Assemblies.Add(objAssembly);
										}
										mobjDefaultPackages.Add(objPack);
								}
						}
					
								// Base for both fallback folders when the configured attribute is
								// empty.
								string platFormFolder = Environment.GetEnvironmentVariable("ProgramFiles");

								mstrGizmoxSilverlightDefault = objDirectories.GetAttribute("gizmox_silverlight");
								// One dialog instance serves both folder prompts.
								FolderBrowserDialog fbd = new FolderBrowserDialog();

								// The fallback path goes through the same existence check as a
								// configured path.
								if (string.IsNullOrEmpty(mstrGizmoxSilverlightDefault))
								{
										mstrGizmoxSilverlightDefault = platFormFolder + @"\Gizmox\Visual WebGui\Silverlight SDK";
								}
								if (!System.IO.Directory.Exists(mstrGizmoxSilverlightDefault))
								{
										System.Windows.Forms.MessageBox.Show("Could not find Visual WebGui Silverlight SDK installation on this computer.\r\n\r\nPlease select the directory where you've installed Visual WebGui Silverlight SDK or reinstall Visual WebGui Silverlight SDK");


										fbd.RootFolder = Environment.SpecialFolder.MyComputer;
										// Cancelling throws, so construction never finishes
										// without this folder. A chosen folder replaces the value
										// both in memory and in the loaded document.
										if (fbd.ShowDialog() == DialogResult.OK)
										{
												mstrGizmoxSilverlightDefault = fbd.SelectedPath;
												// Writes to the first Directories element of the
												// document, so that element and its attribute must
												// already exist in the file.
												objConfigDocument.GetElementsByTagName("Directories")[0].Attributes["gizmox_silverlight"].Value = fbd.SelectedPath;
												blnConfigChanged = true;
										}
										else
										{
												throw new Exception("Visual WebGui packager can not run with out selecting Visual WebGui Silverlight SDK installation folder.");
										}

								}
								

								// The second folder follows the same steps: attribute, fallback
								// under ProgramFiles, then the dialog if the folder does not
								// exist.
								mstrWindowsSilverlightDefault = objDirectories.GetAttribute("windows_silverlight");
								if (string.IsNullOrEmpty(mstrWindowsSilverlightDefault))
								{
										mstrWindowsSilverlightDefault =  platFormFolder + @"\Microsoft SDKs\Silverlight\v2.0\Libraries\Client";
								}
								if (!System.IO.Directory.Exists(mstrWindowsSilverlightDefault))
								{
										System.Windows.Forms.MessageBox.Show("Could not find Silverlight SDK installation on this computer.\r\n\r\nPlease select the directory where you've installed Silverlight SDK or reinstall Silverlight SDK");


										fbd.RootFolder = Environment.SpecialFolder.MyComputer;
										if (fbd.ShowDialog() == DialogResult.OK)
										{
												mstrWindowsSilverlightDefault = fbd.SelectedPath;
												objConfigDocument.GetElementsByTagName("Directories")[0].Attributes["windows_silverlight"].Value = fbd.SelectedPath;
												blnConfigChanged = true;
										}
										else
										{
												throw new Exception("Visual WebGui packager can not run with out selecting Silverlight SDK installation folder.");
										}
								}

								// The file is rewritten only when a dialog changed a path. The
								// null encoding argument makes XmlTextWriter write UTF-8.
								if (blnConfigChanged)
								{
										System.Xml.XmlTextWriter objConfigWriter = new System.Xml.XmlTextWriter(System.Windows.Forms.Application.ExecutablePath + ".config", null);
										objConfigWriter.Formatting = System.Xml.Formatting.Indented;
										objConfigDocument.WriteTo(objConfigWriter);
										objConfigWriter.Flush();
										objConfigWriter.Close();
								}
				}

				#region Properties

				public List<Package> DefaultPackages
				{
						get
						{
								return mobjDefaultPackages;
						}
						set
						{
								mobjDefaultPackages = value;
						}
				}

				/// <summary>
				/// Instance accessors over a static field, so a value set through any instance
				/// changes what the static methods use.
				/// </summary>
				public string GizmoxSilverlightDefault
				{
						get
						{
								return mstrGizmoxSilverlightDefault;
						}
						set
						{
								mstrGizmoxSilverlightDefault = value;
						}
				}

				public string WindowsSilverlightDefault
				{
						get
						{
								return mstrWindowsSilverlightDefault;
						}
						set
						{
								mstrWindowsSilverlightDefault = value;
						}
				}
				#endregion

				#region Methods
				/// <summary>
				/// Call this only after a ToolConfig and an ApplicationContext exist, because the
				/// replacements read their values. Every package name passes through
				/// ReplaceParameter, and plain names come back unchanged. Assembly paths that are
				/// not placeholders are left for LoadAssemblyData to interpret.
				/// </summary>
				public static void ReplaceParameters(Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application objApplicationConfiguration)
				{
						//Loop over each package
						foreach (Package objPackage in objApplicationConfiguration.Packages)
						{
								//Set package name
								objPackage.Name = ReplaceParameter(objPackage.Name);

								foreach (Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly in objPackage.Assemblies)
								{
									
										if (IsParameter(objAssembly.Path))
										{
									
												// Example: a placeholder resolving to C:\SDK with
												// assembly name Foo gives C:\SDK\Foo.dll. An unknown
												// placeholder resolves to empty text, which gives
												// \Foo.dll.
												objAssembly.Path = string.Format(@"{0}\{1}.dll", ReplaceParameter(objAssembly.Path), objAssembly.Name);
										
										}
								}
						}
				}

				/// <summary>
				/// Replaces a parameter (If it is a parameter)
				/// </summary>
				public static string ReplaceParameter(string strParamName)
				{
						if (IsParameter(strParamName))
						{
								// Strips the first and last characters, so $APPLICATION_NAME$ is
								// matched as APPLICATION_NAME. Matching is case-sensitive, and any
								// other name yields an empty string.
								switch (strParamName.Substring(1, strParamName.Length - 2))
								{

									
										case "APPLICATION_NAME":
												// This case reads through the registered context, so
												// ApplicationContext.Current and its Configuration
												// must be set.
												return ApplicationContext.Current.Configuration.ApplicationName;

										case "GIZMOX_SILVERLIGHT_DEFAULT":
												return mstrGizmoxSilverlightDefault;
										case "WINDOWS_SILVERLIGHT_DEFAULT":
												return mstrWindowsSilverlightDefault;
										default:
												return string.Empty;
								}
						}
						else
						{
								return strParamName;
						}
				}

				/// <summary>
				/// Checks a phrase being a parameter (if it starts and ends with the $ character)
				/// </summary>
				public static bool IsParameter(string strPhrase)
				{
						// Checks only the first and last characters: $A$ qualifies, while A$ and
						// $A do not.
						return strPhrase.StartsWith("$") && strPhrase.EndsWith("$");
				}

				#region AssemblyData
				/// <summary>
				/// Gets all the dlls for the solution
				/// </summary>
				internal void LoadAssemblyData(Gizmox.WebGUI.Silverlight.Packaging.Configuration.Application objApplicationConfiguration)
				{
						// For each package, loads every listed assembly to copy its identity into
						// the entry and gathers failing entries in a separate list. Those entries
						// are removed after the loop, because removing items from a List inside
						// its own foreach would throw.
						List<Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly> assembliesToRemove;
						System.Reflection.Assembly assFile;
						System.Reflection.AssemblyName assName;

						foreach (Package objPackage in objApplicationConfiguration.Packages)
						{
								assembliesToRemove = new List<Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly>();
								foreach (Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly in objPackage.Assemblies)
								{
										try
										{


												
												assFile = null;

												// A path that already contains Name.dll is used as
												// is, but only if the file exists. Any other path is
												// treated as a folder and gets Name.dll appended, so
												// folder C:\Libs with name Foo gives
												// C:\Libs\Foo.dll.
												if (objAssembly.Path.Contains(objAssembly.Name + ".dll"))
												{
														if (System.IO.File.Exists(objAssembly.Path))
														{
																assFile = System.Reflection.Assembly.LoadFile(objAssembly.Path);
														}
												}
												else
												{
														assFile = System.Reflection.Assembly.LoadFile(objAssembly.Path + @"\" + objAssembly.Name + ".dll");
												}
												

												// When the file was absent, assFile is still null at
												// this point, so this call throws and the catch
												// removes the entry, the same as for a file that
												// fails to load.
												assName = assFile.GetName();
											//Sample for name : System.Windows.Forms, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089
												int culturePos = assName.ToString().IndexOf("Culture=");
												int commaPos = assName.ToString().IndexOf(",", culturePos);
												int keyPos = assName.ToString().IndexOf("PublicKeyToken");

												// Moves to the = that follows PublicKeyToken, so the
												// token is all the text after it, abc123 in the
												// example above.
												keyPos = assName.ToString().IndexOf("=", keyPos);
												objAssembly.Version = assName.Version.ToString();
												objAssembly.Culture = assName.ToString().Substring(culturePos + 8, commaPos - (culturePos + 8));
												objAssembly.PublicKeyToken = assName.ToString().Substring(keyPos + 1);


										}
										catch (Exception)
										{
												// Any failure drops only this entry, and the
												// remaining assemblies are still processed.
												assembliesToRemove.Add(objAssembly);
										}

								}
								foreach (Gizmox.WebGUI.Silverlight.Packaging.Configuration.Assembly objAssembly in assembliesToRemove)
								{
										objPackage.Assemblies.Remove(objAssembly);
								}
								#endregion
						}
				}
				#endregion
		}
}

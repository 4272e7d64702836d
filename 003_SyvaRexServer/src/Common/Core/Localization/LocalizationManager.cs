using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using log4net;
using SyvaRex.Server.Data.Core.DTO;

namespace SyvaRex.Server.Common.Core.Localization
{
	//
	// Provides access to localization of program to non-English locals
	//
	public class LocalizationManager
	{
		#region private Fields
        /// <summary>
        /// Logs under this class's type, for both lookup warnings and culture changes.
        /// </summary>
        private static readonly ILog _Log = LogManager.GetLogger(typeof(LocalizationManager));

		private static LocalizationManager _Instance;
		
		// Indicates culture names for supported languages.
		public const string GermanCultureName = "de";
		/// <summary>
		/// DefaultCultureName and EnglishCultureName name the same culture, "en".
		/// </summary>
		public const string DefaultCultureName = "en";
		public const string EnglishCultureName = "en";

		// Indicates application's managers for resource files
		public static ResourceManager _CommonLocalizationResourceManager;
		public static ResourceManager _LocalizationResourceManager;
		public static ResourceManager _LocalizationGeneratedResourceManager;
		#endregion

		/// <summary>
		/// Private constructor.
		/// </summary>
		LocalizationManager()
		{
		}

		/// <summary>
		/// Returns a singleton (unique) instance of this class.
		/// </summary>
		public static LocalizationManager Instance()
		{
			if (_Instance == null)
			{
				_Instance = new LocalizationManager();
			}
		  
			return _Instance;
		}

		/// <summary>
		/// Method that sets CurrentUICulture based on defaultLanguage (current culture code).
		/// e.g. 'de', 'en', 'fr'.
		/// </summary>
		public String SetCurrentUICulture(string defaultLanguage)
		{
            // Allow null reference for local culture selection
            string twoLetterISOLanguageName = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
            // With a null or empty argument the thread culture stays as it is, and its two-letter
            // name is returned.
            if (!String.IsNullOrEmpty(defaultLanguage))
			{
				twoLetterISOLanguageName = defaultLanguage;
				// An unknown or malformed culture name makes CultureInfo throw an
				// ArgumentException. The thread is then set again to its current language, and
				// that name is returned instead of the requested one.
				try
				{
					Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(twoLetterISOLanguageName);
				}
				catch (ArgumentException ae)
				{
                    _Log.Info(ae);
					twoLetterISOLanguageName = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;
					Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(twoLetterISOLanguageName);
					_Log.Info(string.Format("After exception, TwoLetterISOLanguageName for CurrentUICulture changed to: {0}",
                                       Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName));
				}
			}

			return twoLetterISOLanguageName;
		}

		/// <summary>
		/// Sets hardcoded resource managers to values retrieved from the enclosing assembly. Useful mostly in the windows client side.
		/// </summary>
		public void SetResourceManagers()
		{
			// Try to load client assembly. If not, you are working as a web client.
			Assembly resourceAssembly;
			try
			{
				// A missing client assembly throws FileNotFoundException, as in a web client. The
				// common manager is then not set here, and lookups use the ASP.NET global
				// resources instead.
				resourceAssembly = System.Reflection.Assembly.Load("SyvaRex.Client");
				if (resourceAssembly != null)
				{
					_CommonLocalizationResourceManager = new ResourceManager("SyvaRex.Client.Common.LocalResources.Localization", resourceAssembly);
				}
			}
			catch (FileNotFoundException e)
			{
				_Log.Error(e.Message, e);
			}

            // GetEntryAssembly returns null when the process did not start from a managed entry
            // assembly, as under ASP.NET; the local managers are then left as they are.
            Assembly localResourceAssembly = System.Reflection.Assembly.GetEntryAssembly();
            if (localResourceAssembly == null)
            {
                return;
            }
            string name = localResourceAssembly.GetName().Name;

            _LocalizationResourceManager = new ResourceManager(name + ".LocalResources.Localization", localResourceAssembly);
			_LocalizationGeneratedResourceManager = new ResourceManager(name + ".LocalResources.LocalizationGenerated", localResourceAssembly);
		}

		/// <summary>
		/// Returns resource text by resource name/key from a specified resource file.
		/// </summary>
		/// <param name="resourceManager"></param>
		/// <param name="xResxKey"></param>
		/// <returns></returns>
		public static string GetLocalizedText(ResourceManager resourceManager, string xResxKey)
		{
			// A missing or empty entry logs a warning and returns the key itself as the text.
			string resourceText = resourceManager.GetString(xResxKey);
			if (String.IsNullOrEmpty(resourceText))
			{
				_Log.Warn("Put the following value into " + resourceManager.BaseName + ".resx: " + xResxKey);
				resourceText = xResxKey;
			}
			return resourceText;
		}

		/// <summary>
		/// Returns resource text by resource key from simple resources.
		/// </summary>
		/// <param name="xResxKey"></param>
		/// <returns></returns>
		public static String GetLocalizedText(String xResxKey)
		{
			// Int32.MaxValue as the limit means no text is cut.
			return GetLocalizedText(xResxKey, Int32.MaxValue);
		}

		/// <summary>
		/// Returns char count limited resource text by resource key from simple resources.
		/// </summary>
		/// <param name="xResxKey"></param>
		/// <param name="maxCharsNumber"></param>
		/// <returns></returns>
		public static String GetLocalizedText(String xResxKey, int maxCharsNumber)
		{
            // Lookup order: the common manager, or else the ASP.NET global "Resource"; then the
            // global "ResourceGenerated"; then the entry assembly's local and generated managers;
            // finally the key itself.
            String resourceText = (_CommonLocalizationResourceManager == null ? (string)System.Web.HttpContext.GetGlobalResourceObject("Resource", xResxKey) : _CommonLocalizationResourceManager.GetString(xResxKey));

            if (String.IsNullOrEmpty(resourceText))
            {
                resourceText = (String)System.Web.HttpContext.GetGlobalResourceObject("ResourceGenerated", xResxKey);
            }

            if (String.IsNullOrEmpty(resourceText))
			{
				resourceText = (_LocalizationResourceManager == null ? null : _LocalizationResourceManager.GetString(xResxKey));
				if (String.IsNullOrEmpty(resourceText))
				{
					resourceText = (_LocalizationGeneratedResourceManager == null ? null : _LocalizationGeneratedResourceManager.GetString(xResxKey));
				}
				// Keys ending in the DTO count suffix may have no text. They return null or empty
				// rather than the key, and log no warning.
				if (!xResxKey.EndsWith(GenericBaseDTO._DTOCountSuffix) && String.IsNullOrEmpty(resourceText))
				{
					_Log.Warn("Put the following value into *.resx: " + xResxKey);
					resourceText = xResxKey;
				}
			}
			else if (resourceText.Length >= maxCharsNumber)
			{
				// A text of maxCharsNumber characters or more is cut to exactly maxCharsNumber; a
				// limit of 5 turns "Customer" into "Custo". Only texts found in the global or
				// common sources reach this branch.
				resourceText = resourceText.Substring(0, maxCharsNumber);
			}
			return resourceText;
		}

		/// <summary>
		/// Returns char count limited resource text by resource name/key from a specified resource file.
		/// </summary>
		/// <param name="resourceManager"></param>
		/// <param name="xResxKey"></param>
		/// <param name="maxCharsNumber"></param>
		/// <returns></returns>
		public static string GetLocalizedText(ResourceManager resourceManager, string xResxKey, int maxCharsNumber)
		{
			string resourceText = resourceManager.GetString(xResxKey);
			if (String.IsNullOrEmpty(resourceText))
			{
				_Log.Warn("Put the following value into " + resourceManager.BaseName + ".resx: " + xResxKey);
				resourceText = xResxKey;
			}
			// Here the key used as a fallback is cut as well.
			if (resourceText.Length >= maxCharsNumber)
			{
				resourceText = resourceText.Substring(0, maxCharsNumber);
			}
			return resourceText;
		}

		/// <summary>
		/// Returns resource text by resource key.
		/// </summary>
		/// <param name="xResxKey"></param>
		/// <returns></returns>
		public static String GetCommonLocalizedText(String xResxKey)
		{
			// Requires SetResourceManagers to have loaded the client assembly first.
			return _CommonLocalizationResourceManager.GetString(xResxKey);
		}

		/// <summary>
		/// Returns resource text by resource key.
		/// </summary>
		/// <param name="xResxKey"></param>
		/// <returns></returns>
		public static String GetLocalLocalizedText(String xResxKey)
		{
			// Falls back to the common resources when the entry assembly has no text for the key.
			string s = _LocalizationResourceManager.GetString(xResxKey);
			if (String.IsNullOrEmpty(s))
			{
				return GetCommonLocalizedText(xResxKey);
			}
			return s;
		}

        public static ResourceManager LocalizationResourceManager
        {
            get { return _LocalizationResourceManager; }
        }

        public static ResourceManager LocalizationGeneratedResourceManager
        {
            get { return _LocalizationGeneratedResourceManager; }
        }

		public static ResourceManager CommonLocalizationResourceManager
		{
			get { return _CommonLocalizationResourceManager; }
		}

        /// <summary>
        /// Returns null when there is no managed entry assembly.
        /// </summary>
        public static ResourceManager InitResourceManager(string name)
        {
            try
            {
                Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
                string resourceManagerName = string.Format("{0}.LocalResources.{1}", assembly.GetName().Name, name);

                return new ResourceManager(resourceManagerName, assembly);
            }
            catch (NullReferenceException e)
            {
                _Log.Warn(e);
            }

            return null;
        }
	}

	/// <summary>
	/// Keeps its own manager for the entry assembly's "FormsLocalization" file, apart from
	/// LocalizationManager's managers.
	/// </summary>
	public class FormsLocalizationManager
	{
		private static FormsLocalizationManager _Instance;
		/// <summary>
		/// Private constructor.
		/// </summary>
		FormsLocalizationManager()
		{
		}

		/// <summary>
		/// Returns a singleton (unique) instance of this class.
		/// </summary>
		public static FormsLocalizationManager Instance()
		{
			if (_Instance == null)
			{
				_Instance = new FormsLocalizationManager();
			}

			return _Instance;
		}
		/// <summary>
		/// Sets hardcoded resource managers to values retrieved from the enclosing assembly. Useful mostly in the client side.
		/// </summary>
		public void SetResourceManagers()
		{
			_LocalizationResourceManager = new ResourceManager(Assembly.GetEntryAssembly().GetName().Name + ".LocalResources.FormsLocalization", System.Reflection.Assembly.GetEntryAssembly());
		}

		/// <summary>
		/// Returns resource text by resource key from localized resource.
		/// </summary>
		/// <param name="xResxKey"></param>
		/// <returns>Displayed text.</returns>
		public static String GetLocalizedText(String xResxKey)
		{
			// Requires SetResourceManagers to have run. An unknown key gives null, not the key.
			return _LocalizationResourceManager.GetString(xResxKey);
		}
		// Indicates application's managers for resource files
		public static ResourceManager _LocalizationResourceManager;

	}
}

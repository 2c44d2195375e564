using UnityEngine;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    /// <summary>
    /// Sets localized texts to UI text components via LocalizedKeys.
    /// If you need to set or get the localized value from the code, open the file in localizationfile editor and auto generate
    /// the SmartCultureInfo class with keys values that you can use to get a localized value
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
        private Text textObject;
        /// <summary>
        /// Must be set to a key that exists in the localization file.
        /// </summary>
        public string localizedKey = "INSERT_KEY_HERE";

        /// <summary>
        /// The handler is added in Start and removed in OnDestroy, so the manager never calls back
        /// into a destroyed component.
        /// </summary>
        void Start()
        {
            //Get the object attached to this script
            textObject = GetComponent<Text>();

            //Get the Language manager instance
            LanguageManager languageManager = LanguageManager.Instance;
            //Register to the change language event
            languageManager.OnChangeLanguage += OnChangeLanguage;

            //Set values of the current language
            OnChangeLanguage(languageManager);
        }

        /// <summary>
        /// If Start never ran, removing the unregistered handler does nothing.
        /// </summary>
        void OnDestroy()
        {
            //The instance may have been destroyed when the application ends
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }

        /// <summary>
        /// Change the texts when the user changes the language
        /// </summary>
        /// <param name="languageManager"></param>
        void OnChangeLanguage(LanguageManager languageManager)
        {
            //Set the text
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }


    }
}

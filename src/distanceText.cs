using UnityEngine;

public class distanceText : MonoBehaviour {

    
        // Update is called once per frame
        void Update () {
            // The text is rebuilt every frame, so a distance or language change shows up at once.
            GetComponent<UnityEngine.UI.Text>().text = globales.meterScore.ToString() + " " + SmartLocalization.LanguageManager.Instance.GetTextValue("meters");
        }
    }

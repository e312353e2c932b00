/*
 * Localizes UI texts at start: an Italian system language uses it_translations and any other uses
 * en_translations. Entry i goes to Texts[i], with literal \n sequences turned into line breaks, so
 * each array needs at least Texts.Length entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class Translator : MonoBehaviour
{
    public Text[] Texts;

    public string[] it_translations;
    public string[] en_translations;

    private void Start()
    {
        string[] translations = null;
        SystemLanguage region = Application.systemLanguage;

        switch(region)
        {
            case SystemLanguage.Italian:
                translations = it_translations;
                break;
            default:
                translations = en_translations;
                break;
        }

        for(int i=0; i<Texts.Length; i++)
        {
            Texts[i].text = translations[i].Replace("\\n", "\n");
        }
    }
}

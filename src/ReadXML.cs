using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Reads the game's settings (Resources/Settings.xml) when it wakes, for the splash screen and the
/// level select: the skip flag, the cross-promotion link and the rate-me id (null when empty).
/// </summary>
public class ReadXML : MonoBehaviour
{
    public static bool isAddSkip;
    public static string crossPromoLink;
    public static string rateme_id;

    void Awake()
    {
        XElement settings = XDocument.Parse(Resources.Load<TextAsset>("Settings").text).Root;
        isAddSkip = (bool)settings.Element("isAddSkip");
        crossPromoLink = (string)settings.Element("crossPromoLink");
        rateme_id = (string)settings.Element("rateme_id");
        if (rateme_id == string.Empty)
            rateme_id = null;
    }
}

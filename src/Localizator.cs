/*
 * Loads one language's key-to-text table from an XML file and serves lookups from a static
 * dictionary. Initialize must run before lookups return translations; until then GetText returns
 * keys unchanged. After loading, it also sets the game window's title through Windows user32
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Xml;
using UnityEngine;

public class Localizator
{
    #region Methods
    public static void Initialize()
    {
        Text = new Dictionary<string, string>();
        XmlDocument xdoc = new XmlDocument();
        XmlNodeList rows;
        try
        {
            // The loose file under the data folder is tried first; any failure to load it falls
            // back to the TextAsset in Resources.
            xdoc.Load(Application.dataPath + "/Resources/Localization/" + Game.Language + "/strings.xml");
        }
        catch
        {
            TextAsset file = (TextAsset)Resources.Load("Localization/" + Game.Language + "/strings");
            xdoc.LoadXml(file.text);
        }


        rows = xdoc.GetElementsByTagName("Row");
        for (int i = 0; i < rows.Count; i++)
        {
            // The key is the text of a row's first child's first child, and the value is the same
            // under its last child; the first row with a given key wins, and empty keys are
            // skipped.
            string key = rows[i].FirstChild.FirstChild.InnerText;
            if (!Text.ContainsKey(key))
            {
                if (key.Length >= 1)
                {
                    Text.Add(key, rows[i].LastChild.FirstChild.InnerText);
                }
            }
        }



        SetWindowText(FindWindow(null, Application.productName), GetText("windowname_pc"));
    }
    #endregion

    #region Unmanaged
    #region PC NAME
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);


    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern bool SetWindowText(
          IntPtr hwnd,
          String lpString);
    #endregion
    #endregion

    #region Properties
    public static Dictionary<string, string> Text
    {
        get
        {
            return text;
        }
        set
        {
            text = value;
        }
    }
    #endregion
    #region Fields
    private static Dictionary<string, string> text = new Dictionary<string, string>();
    #endregion

    #region GetText
    public static string GetText(string key)
    {
        if (Text.ContainsKey(key))
        {
            return Text[key];
        }
        else
        {
            return key;
        }
    }
    public static string GetRegexText(string key, string symbol, string replace)
    {
        // Symbol is used as a regex pattern, and an optional dot after it is replaced too: symbol
        // "%n" with replace "5" turns "Level %n." into "Level 5".
        return Regex.Replace(GetText(key), @"(" + symbol + "\\.?)", replace);
    }
    #endregion
}

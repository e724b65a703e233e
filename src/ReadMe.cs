using System;
using UnityEngine;

/// <summary>
/// <para>Use this class to add notes (ReadMe) to your project.</para>
/// </summary>
public class Readme : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    /// <summary>
    /// Serializable so the sections array is saved with the asset and shown in the inspector.
    /// </summary>
    [Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}

// Stand-in for the Dynamic Text component (a text mesh for 2D Toolkit scenes): it keeps the
// shown text and colour; nothing is drawn.

using System;
using System.Text;
using UnityEngine;

public class DynamicText : MonoBehaviour
{
    [SerializeField] private string shownText = "";
    [SerializeField] private Color shownColor = Color.white;

    /// <summary>Scratch buffer: callers fill it, then call FinishedTextSB to show it. Starts empty.</summary>
    [NonSerialized] public StringBuilder textSB = new StringBuilder();

    /// <summary>The text shown; setting it shows the new text at once.</summary>
    public string text
    {
        get { return shownText; }
        set { shownText = value ?? ""; }
    }

    public Color color
    {
        get { return shownColor; }
        set { shownColor = value; }
    }

    /// <summary>Shows the current contents of textSB.</summary>
    public void FinishedTextSB()
    {
        text = textSB.ToString();
    }
}

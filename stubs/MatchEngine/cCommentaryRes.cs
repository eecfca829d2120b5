// Stand-in for the match engine (plain replacement so the match scene runs headless).
using UnityEngine;

/// <summary>
/// A commentary line: its text, whether the bar flashes, and colours[0] background and colours[1]
/// text.
/// </summary>
public class cCommentaryRes
{
    public string text = string.Empty;
    public bool flashing;
    public Color[] colours = new Color[2];
}

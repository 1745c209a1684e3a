// Stand-in for Unity's UI: the text and image components that the scripts set.
namespace UnityEngine.UI;

public class Text : Component { public string text; }
public class RawImage : Component { public Color color; public Texture texture; }

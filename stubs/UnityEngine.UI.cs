// Stand-in for Unity's UI slider (see UnityEngine.cs): values only.
namespace UnityEngine.UI;

public class Slider
{
    public float value, maxValue;
}

/*
 * Keeps a Text in step with a value read through a getter, and rewrites the text only when the
 * value changes.
 */
using UnityEngine.UI;

public class TextUpdator<T>
{
    public delegate T GetSourceValueDelegate();

    private Text targetText;
    private T lastKnownValue;
    private string format;

    public GetSourceValueDelegate getter;

    /// <summary>
    /// initValue seeds the last known value. Passing a value the getter cannot return, such as -1
    /// for counts, forces the first write.
    /// </summary>
    public static TextUpdator<T> Create(Text targetText, T initValue, GetSourceValueDelegate value, string format)
    {
        return new TextUpdator<T>()
        {
            targetText = targetText,
            lastKnownValue = initValue,
            getter = value,
            format = format,
        };
    }

    /// <summary>
    /// Returns true only when it wrote new text. It returns false when there is no getter, no
    /// target, or no change in the value.
    /// </summary>
    public bool Update()
    {
        if (getter == null)
        {
            return false;
        }

        if (targetText == null)
        {
            return false;
        }

        T currentValue = getter();
        if (currentValue.Equals(lastKnownValue))
        {
            return false;
        }

        lastKnownValue = currentValue;
        targetText.text = string.Format(format, currentValue);

        return true;
    }
}

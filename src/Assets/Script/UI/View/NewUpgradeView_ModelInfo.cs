/*
 * Holds one model icon's index, level and sprite name, settable only inside the class through
 * Create.
 */
using UnityEngine;

public class ModelInfo
{
    public int index { get; private set; }
    public int level { get; private set; }
    public string spriteName { get; private set; }

    public static ModelInfo Create(int index, int level, string spriteName)
    {
        return new ModelInfo() { index = index, level = level, spriteName = spriteName };
    }

}

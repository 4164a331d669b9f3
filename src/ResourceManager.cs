/*
 * Loads sprites from Resources by name, using one fixed folder each for icons, buttons and boss
 * score images; Resources.Load returns null when no sprite exists at the path.
 */
using UnityEngine;

public class ResourceManager
{
    public static ResourceManager Instance = new ResourceManager();

    public ResourceManager() { }

    public Sprite GetIcon(string iconName)
    {
        return Resources.Load<Sprite>("Textures/Icons/" + iconName);
    }

    public Sprite GetButton(string buttonName)
    {
        return Resources.Load<Sprite>("Textures/Buttons/" + buttonName);
    }
    public Sprite GetScore(string scoreName)
    {
        return Resources.Load<Sprite>("Textures/BossScore/" + scoreName);
    }
}

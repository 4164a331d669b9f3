using UnityEngine;

public class ResourceManager
{
    public static ResourceManager Instance = new ResourceManager();

    public ResourceManager() { }

    public Sprite GetIcon(string iconName)
    {
        Sprite retSprite = null;

        retSprite = Resources.Load<Sprite>("Textures/Icons/" + iconName);

        return retSprite;
    }

    public Sprite GetButton(string buttonName)
    {
        Sprite retSprite = null;

        retSprite = Resources.Load<Sprite>("Textures/Buttons/" + buttonName);

        return retSprite;
    }
    public Sprite GetScore(string scoreName)
    {
        Sprite retSprite = null;

        retSprite = Resources.Load<Sprite>("Textures/BossScore/" + scoreName);

        return retSprite;
    }
}

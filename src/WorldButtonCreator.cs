/*
 * Builds the four world-selection buttons in Awake. It finds each world's panel by name,
 * instantiates a locked or unlocked prefab from saved unlock flags, parents it to the panel at a
 * fixed x offset and names it "World_n_Button". It then links the buttons' gamepad compass
 * components into a left and right ring, so navigation wraps between world 4 and world 1.
 * SetControllerCompass finds the buttons by the names InstantiateWorldButtons gives them, so it
 * must run after all four exist.
 */
using UnityEngine;

public class WorldButtonCreator : MonoBehaviour
{
    public GameObject world_1_Unlocked;

    public GameObject world_2_Unlocked;
    public GameObject world_2_Locked;

    public GameObject world_3_Unlocked;
    public GameObject world_3_Locked;

    public GameObject world_4_Unlocked;
    public GameObject world_4_Locked;

    Transform _world_1_Panel;
    Transform _world_2_Panel;
    Transform _world_3_Panel;
    Transform _world_4_Panel;

    /// <summary>
    /// When true, IsUnlock reports every world as unlocked.
    /// </summary>
    bool _developmentBuild = false;

    /// <summary>
    /// Local x offsets are -7.8, -2.6, 2.6 and 7.8 for worlds 1 to 4, an even 5.2 apart.
    /// </summary>
    float _maxOffset = 7.8f;
    float _minOffset = 2.6f;

    void Awake()
    {
        FindPanels();

        // Ids run from 1 to 4; an id outside this range would leave button null at the naming
        // step.
        for(int i = 1; i < 5; i++)
        {
            InstantiateWorldButtons(i);
        }

        SetControllerCompass();
    }

    void FindPanels()
    {
        // Each panel must be present and active in the scene: GameObject.Find returns null
        // otherwise, and reading transform then throws.
        _world_1_Panel = GameObject.Find("World_1_MainPanel").transform;
        _world_2_Panel = GameObject.Find("World_2_MainPanel").transform;
        _world_3_Panel = GameObject.Find("World_3_MainPanel").transform;
        _world_4_Panel = GameObject.Find("World_4_MainPanel").transform;
    }

    void InstantiateWorldButtons(int id)
    {
        GameObject button = null;

        string name = "World_" + (id).ToString();
        GameObject buttonPrefab;

        // World 1 always uses the unlocked prefab and never checks the save data.
        if(id == 1)
        {
            button = Instantiate(world_1_Unlocked) as GameObject;

            button.transform.parent = _world_1_Panel;
            // The localPosition assignment that follows overrides this world-space reset.
            button.transform.position = Vector3.zero;
            button.transform.localPosition = new Vector3(-_maxOffset, 0, 0);
        }
        else if(id == 2)
        {
            buttonPrefab = IsUnlock(id) == true ? world_2_Unlocked : world_2_Locked;

            button = Instantiate(buttonPrefab) as GameObject;

            button.transform.parent = _world_2_Panel;
            button.transform.position = Vector3.zero;
            button.transform.localPosition = new Vector3(-_minOffset, 0, 0);
        }

        if(id == 3)
        {
            buttonPrefab = IsUnlock(id) == true ? world_3_Unlocked : world_3_Locked;

            button = Instantiate(buttonPrefab) as GameObject;

            button.transform.parent = _world_3_Panel;
            button.transform.position = Vector3.zero;
            button.transform.localPosition = new Vector3(_minOffset, 0, 0);
        }

        if(id == 4)
        {
            buttonPrefab = IsUnlock(id) == true ? world_4_Unlocked : world_4_Locked;

            button = Instantiate(buttonPrefab) as GameObject;

            button.transform.parent = _world_4_Panel;
            button.transform.position = Vector3.zero;
            button.transform.localPosition = new Vector3(_maxOffset, 0, 0);
        }

        // SetControllerCompass relies on this name to find the button again.
        button.name = name + "_Button";
    }

    bool IsUnlock(int id)
    {
        bool result;

        // A world counts as unlocked when its first level's flag is 1; for id 3 the key is
        // "Level_21_Unlock". A missing key reads as 0, which means locked.
        int unlock = PlayerPrefs.GetInt("Level_" + ((id - 1) * 10 + 1).ToString() + "_Unlock", 0);

        result = (unlock == 1) ? true : false;

        if(id == 1)
        {
            result = true;
        }

        if(_developmentBuild)
        { 
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Right goes 1 to 2 to 3 to 4 and back to 1; left runs the same ring the other way.
    /// </summary>
    void SetControllerCompass()
    {
        // Each lookup needs an active object with exactly the generated name and a compass on it
        // or below it.
        GameObject n1 = GameObject.Find("World_1_Button").GetComponentInChildren<UIGamepadCompass>().gameObject;
        GameObject n2 = GameObject.Find("World_2_Button").GetComponentInChildren<UIGamepadCompass>().gameObject;
        GameObject n3 = GameObject.Find("World_3_Button").GetComponentInChildren<UIGamepadCompass>().gameObject;
        GameObject n4 = GameObject.Find("World_4_Button").GetComponentInChildren<UIGamepadCompass>().gameObject;

        // GetComponentInChildren checks the object itself first, so this returns the compass found
        // above.
        UIGamepadCompass g1 = n1.GetComponentInChildren<UIGamepadCompass>();
        g1.nextRight = n2;
        g1.nextLeft = n4;

        UIGamepadCompass g2 = n2.GetComponentInChildren<UIGamepadCompass>();
        g2.nextRight = n3;
        g2.nextLeft = n1;

        UIGamepadCompass g3 = n3.GetComponentInChildren<UIGamepadCompass>();
        g3.nextRight = n4;
        g3.nextLeft = n2;

        UIGamepadCompass g4 = n4.GetComponentInChildren<UIGamepadCompass>();
        g4.nextRight = n1;
        g4.nextLeft = n3;
    }
}

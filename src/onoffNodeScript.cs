using UnityEngine;

/// <summary>
/// A node that the switch nodes of the same switchId turn on and off. It refuses light while off
/// and shows its state by its colour until it is claimed.
/// </summary>
public class onoffNodeScript : planetScript
{
    public int switchId;
    public bool isOn;

    void Start()
    {
        foreach (switchNodeScript switchNode in FindObjectsOfType<switchNodeScript>())
        {
            if (switchNode.switchId == switchId)
            {
                switchNode.switchEvent += Toggle;
            }
        }
        ShowState();
    }

    void Toggle()
    {
        isOn = !isOn;
        ShowState();
    }

    void ShowState()
    {
        if (colorFlag)
        {
            GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", isOn ? new Color(1, 1, 1) : new Color(0.3f, 0.3f, 0.3f));
        }
    }

    public override bool SetStatus(Color col, float dis, GameObject lineObject)
    {
        if (!isOn)
        {
            return false;
        }
        return base.SetStatus(col, dis, lineObject);
    }
}

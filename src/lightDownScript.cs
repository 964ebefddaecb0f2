using System.Collections;
using UnityEngine;

/// <summary>
/// On planets and lighting lines: fades the object's light to dark when the stage is lost or
/// reset.
/// </summary>
public class lightDownScript : MonoBehaviour
{
    public void LightDown()
    {
        StartCoroutine(LightDownCoroutine());
    }

    /// <summary>
    /// 60 frames, about a second: a MeshRenderer's _EmissionColor, or a LineRenderer's colours.
    /// </summary>
    IEnumerator LightDownCoroutine()
    {
        MeshRenderer mesh = GetComponent<MeshRenderer>();
        LineRenderer line = GetComponent<LineRenderer>();
        Color meshColor = mesh != null ? mesh.material.GetColor("_EmissionColor") : Color.white;
        Color startColor = line != null ? line.startColor : Color.white;
        Color endColor = line != null ? line.endColor : Color.white;
        for (int i = 1; i <= 60; i++)
        {
            float rate = 1f - i / 60f;
            if (mesh != null)
            {
                mesh.material.SetColor("_EmissionColor", meshColor * rate);
            }
            if (line != null)
            {
                line.startColor = startColor * rate;
                line.endColor = endColor * rate;
            }
            yield return null;
        }
    }
}

using System;
using UnityEngine;

/// <summary>
/// Each left click spawns one explosion prefab. The spawn point is the click ray's point 7 units
/// from the camera.
/// </summary>
[Serializable]
public class InitExp : MonoBehaviour
{
    public Transform expPrefab;

    public virtual void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Instantiate(expPrefab, ray.GetPoint(7f), Quaternion.identity);
        }
    }

    public virtual void Main()
    {
    }
}

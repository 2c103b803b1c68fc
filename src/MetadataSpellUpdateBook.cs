using System;
using UnityEngine;

/// <summary>
/// Holds the stat key of a spell book row so that row can be found again after an upgrade.
/// </summary>
public class MetadataSpellUpdateBook : MonoBehaviour
{
    public String data;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

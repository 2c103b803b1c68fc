using UnityEngine;

/// <summary>
/// Start and Update are both empty, so attaching this component changes nothing.
/// </summary>
public class ParallaxController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

using UnityEngine;


public class AbstractPlayerGameControlller : MonoBehaviour
{
    public AbstractPlayerGameControlller() {}

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
/// <summary>
/// AI player controller; all behaviour comes from PlayerGameController.
/// </summary>
public class AIGameController : PlayerGameController {

    public AIGameController(Player player) : base(player) {}
}

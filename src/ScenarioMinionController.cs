using UnityEngine;

/// <summary>
/// Walks a unit of the scenario menu: while active to its target slot; with no slot it walks on to
/// the right, as the king does toward the start trigger.
/// </summary>
public class ScenarioMinionController : MonoBehaviour
{
    public GameObject target;
    public bool active;
    private const float SPEED = 4;

    void Update()
    {
        Vector3 position = transform.position;
        float step = SPEED * Time.deltaTime;
        if (active && target != null)
            position.x += Mathf.Clamp(target.transform.position.x - position.x, -step, step);
        else if (target == null)
            position.x += step;
        transform.position = position;
    }
}

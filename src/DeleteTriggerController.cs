using UnityEngine;

public class DeleteTriggerController : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Removes soldiers of both sides and enemy buildings that enter this trigger; other layers
        // pass through.
        if(other.gameObject.layer.Equals(Layers.ENEMY) || other.gameObject.layer.Equals(Layers.PLAYER) || other.gameObject.layer.Equals(Layers.ENEMY_BUILDING))
        {
            Destroy(other.gameObject);
        }
    }

}

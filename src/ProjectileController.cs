/*
 * Removes a generic projectile ten seconds after its first collision or trigger contact. The
 * delete flag makes sure only one timer is ever started.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProjectileController : MonoBehaviour
{
    
    private const int seconds = 10;
    bool delete;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (!delete) {
            // Set before starting the timer, so later contacts are ignored.
            delete = true;
            StartCoroutine("waitToDelete");
        }
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (!delete) {
            delete = true;
            StartCoroutine("waitToDelete");
        }
    }

    IEnumerator waitToDelete()
    {

        yield return new WaitForSeconds(seconds);
        Destroy(gameObject);
    }
}

/*
 * Drifts every direct child of this object to the right at speed units per second. Whenever the
 * main camera has moved more than 13 units horizontally, in either direction, since the last
 * shift, the next child in round-robin order jumps 110 units right; e.g. with three children the
 * shifts go to 0, 1, 2, then 0 again.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkyParallaxController : MonoBehaviour
{
    public float speed = 0.4f;
    private List<GameObject> elements;
    private Vector2 direction;
    private float time = 0;

    private int pos;

    private float lastXpositionCamera;

    // Start is called before the first frame update
    void Start()
    {
        elements = new List<GameObject>();
        foreach(Transform item in transform)
        {
            elements.Add(item.gameObject);
        }
        direction = Vector2.right;
        time = 0;
        pos = 0;

        lastXpositionCamera = Camera.main.gameObject.transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 mov = new Vector3(speed * direction.x, speed * direction.y, 0);
        mov *= Time.deltaTime;
        foreach (GameObject item in elements)
        {
            item.transform.Translate(mov);
        }

        if(Mathf.Abs(Camera.main.gameObject.transform.position.x - lastXpositionCamera) > 13f)
        {
            lastXpositionCamera = Camera.main.gameObject.transform.position.x;
            Vector3 pos_act = elements[pos%(elements.Count)].transform.position;
            elements[pos % (elements.Count)].transform.position = new Vector3(pos_act.x + 110, pos_act.y, pos_act.z );
            pos++;
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BubbleChatController : MonoBehaviour
{
    public int Seconds = 3;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(waitToDelete());
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Keeps the bubble one second past the estimated reading time, then removes it.
    /// </summary>
    private IEnumerator waitToDelete()
    {
        int nSec = DialogsUtil.CalculateTimeToRead(gameObject.GetComponentInChildren<Text>().text);
        yield return new WaitForSeconds(nSec+1);
        Destroy(this.gameObject);
    }
}

// Stand-in for the Asset Store open/close panel motion: shows and hides its object at once.
using UnityEngine;

public class EMOpenCloseMotion : MonoBehaviour
{
    public void Open(bool immediate) { gameObject.SetActive(true); }

    public void Close(bool immediate) { gameObject.SetActive(false); }
}

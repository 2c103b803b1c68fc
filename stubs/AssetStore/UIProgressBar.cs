// Stand-in for the Asset Store progress bar: keeps its fill.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public float fillAmount;
}

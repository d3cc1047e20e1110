/*
 * Deactivates its own GameObject as soon as it awakes.
 */
using UnityEngine;

public class AutoRemoveOnAwake : MonoBehaviour
{
    private void Awake()
    {
        gameObject.SetActive(false);
    }
}

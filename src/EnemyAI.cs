using UnityEngine;

/// <summary>
/// Empty behaviour. Attaching it adds no state and does no per-frame work.
/// </summary>
public class EnemyAI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

/*
 * Re-enables the wallhiddenenemies component on the same object every 5 s, starting 5 s after
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class enableEnemyScript : MonoBehaviour
{
    wallhiddenenemies wallhidden;

    public virtual void Start()
    {
        wallhidden = (wallhiddenenemies)GetComponent(typeof(wallhiddenenemies));

        InvokeRepeating("enablescript", 5, 5);
    }

    public virtual void Update()
    {

    }

    public virtual void enablescript()
    {
        wallhidden.enabled = true;
    }
}

using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Tapping sends the hero toward this enemy without checking whether the target was accepted.
    /// </summary>
    void OnMouseDown()
    {
        print(transform.position);
        PlayerControl.instance.BeginGoTarget(transform.position);
    }
}

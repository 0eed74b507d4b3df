/*
 * Enemy subclass whose Start and OnEnable only run the base Enemy setup.
 */
using UnityEngine;

public class Car : Enemy
{
    protected override void Start()
    {
        base.Start();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }
}

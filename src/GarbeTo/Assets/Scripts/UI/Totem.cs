/*
 * Build subclass adding nothing; its Start and Update are empty.
 */
using UnityEngine;

public class Totem : Build
{
    void Start()
    {

    }

    void Update()
    {

    }
}

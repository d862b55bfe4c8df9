/*
 * Player subtype for Graves whose Start and Update hooks are empty.
 */
using UnityEngine;

public class Graves : Player
{
    void Start()
    {
    }

    void Update()
    {
    }
}

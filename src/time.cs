/*
 * Records the current day of the month when the object starts.
 */
using System;
using UnityEngine;

public class time : MonoBehaviour
{
    public int st;
    public string ff;

    void Start()
    {
        st = DateTime.Now.Day;
    }

    void Update()
    {
    }
}

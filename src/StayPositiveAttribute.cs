/*
 * Empty property attribute; it stores no values and its constructor does nothing.
 */
using UnityEngine;

public class StayPositiveAttribute : PropertyAttribute
{
    public StayPositiveAttribute()
    {

    }
}

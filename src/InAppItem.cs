/*
 * Pairs a store product SKU string with an integer index.
 */
using UnityEngine;

public class InAppItem
{
    public string SKU;
    public int index;
}

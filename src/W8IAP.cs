/*
 * Empty IAPSystem subclass, so every call uses the base virtuals that return false.
 */
using UnityEngine;

public class W8IAP : IAPSystem
{
}

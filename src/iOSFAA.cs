/*
 * Empty subclass of FAASystem that adds no members of its own.
 */
using UnityEngine;

public class iOSFAA : FAASystem
{
}

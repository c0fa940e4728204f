/*
 * An IAPSystem subclass that adds nothing of its own.
 */
using UnityEngine;

public class EditorIAP : IAPSystem
{
}

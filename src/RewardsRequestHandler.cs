/*
 * Declares a delegate type for coroutines that receive a UnityEngine.WWW object.
 */
using System.Collections;

public delegate IEnumerator rewardsRequestHandler(UnityEngine.WWW www);

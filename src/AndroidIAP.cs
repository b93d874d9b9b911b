/*
 * Abstract IAPSystem subclass that adds no members and keeps every base default.
 */
using UnityEngine;

public abstract class AndroidIAP : IAPSystem
{ }

/*
 * Declares no members, so it behaves exactly like ResourceBase.
 */
using UnityEngine;

public class HorizontalResourceBase : ResourceBase
{
}

/*
 * A serializable type whose instances hold no fields.
 */
using System;

[Serializable]
public class FacilityUpgrade
{
}

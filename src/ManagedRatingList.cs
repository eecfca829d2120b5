/*
 * Serializable empty class that declares no fields or methods to persist.
 */
using System;

[Serializable]
public class ManagedRatingList
{
}

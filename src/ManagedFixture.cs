/*
 * Serializable empty class that declares no fields or methods of its own.
 */
using System;

[Serializable]
public class ManagedFixture
{
}

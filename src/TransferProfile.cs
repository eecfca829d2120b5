/*
 * Declares an empty serializable type with no fields or methods.
 */
using System;

[Serializable]
public class TransferProfile
{
}

using System;

[Serializable]
public class TransferBid
{
}

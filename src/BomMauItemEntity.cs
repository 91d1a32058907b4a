using System;

/// <summary>
/// One top-up offer of a channel: the chips it gives and its store product id.
/// </summary>
[Serializable]
public class BomMauItemEntity
{
	public long amount;
	public string itemidAndroid;
}

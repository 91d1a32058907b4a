using System.Collections.Generic;

/// <summary>
/// One top-up channel with the offers added to it.
/// </summary>
public class BomMauChanelInfo
{
	private List<BomMauItemEntity> _items = new List<BomMauItemEntity>();

	public int ChanelId { get; set; }

	public string ChanelName { get; set; }

	public string DisplayName { get; set; }

	public List<BomMauItemEntity> Items
	{
		get
		{
			return _items;
		}
	}

	public void AddBomMauItem(BomMauItemEntity item)
	{
		_items.Add(item);
	}
}

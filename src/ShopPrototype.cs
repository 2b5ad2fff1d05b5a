/*
 * Reads a shop entry's type, price type, price, goods and goods type as integers from its XML
 * node, then calls the base hook. The attributes are read in a different order from the property
 * declarations, which changes nothing because each is independent. Absent attributes stay zero,
 * and non-integer text throws.
 */
using System.Xml;

public class ShopPrototype : BasePrototype
{
    public int type { get; private set; }

    public int priceType { get; private set; }

    public int price { get; private set; }

    public int goods { get; private set; }

    public int goodsType { get; private set; }

    protected override void OnLoadData(XmlNode data)
	{ 
		if (data.Attributes["priceType"] != null)
        {
            this.priceType = int.Parse(data.Attributes["priceType"].Value);
        } 

		if (data.Attributes["price"] != null)
        {
            this.price = int.Parse(data.Attributes["price"].Value);
        } 

		if (data.Attributes["goods"] != null)
        {
            this.goods = int.Parse(data.Attributes["goods"].Value);
        } 

		if (data.Attributes["goodsType"] != null)
        {
            this.goodsType = int.Parse(data.Attributes["goodsType"].Value);
        } 

        if (data.Attributes["type"] != null)
        {
            this.type = int.Parse(data.Attributes["type"].Value);
        } 

        base.OnLoadData(data);
	}
}

/*
 * Loads an interaction record from XML. The type, price type, price amount and source and target
 * action ids are read as integers, while the effect paths, head icon and screen effects are kept
 * as strings. Absent attributes keep zero or null, and non-integer numeric text stops loading with
 * an exception.
 */
using System.Xml;

public class InteractPrototype : BasePrototype
{
    public int type { get; private set; }

    public int priceType { get; private set; }

    /// <summary>
    /// Filled from the XML attribute named price, not priceValue.
    /// </summary>
    public int priceValue { get; private set; }

    public int sourceAction { get; private set; }

    public int targetAction { get; private set; }

    public string sourceEffectPath { get; private set; }

    public string targetEffectPath { get; private set; }
    
    public string headIcon { get; private set; }
    
    public string sourceScreenEffect { get; private set; }
    
    public string targetScreenEffect { get; private set; }

    protected override void OnLoadData(XmlNode data)
	{ 
		// Each attribute is read only if present, so loading another node into the same object
		// keeps earlier values for any attribute that node lacks.
		if (data.Attributes["type"] != null)
        {
            this.type = int.Parse(data.Attributes["type"].Value);
        } 

		if (data.Attributes["sourceAction"] != null)
        {
            this.sourceAction = int.Parse(data.Attributes["sourceAction"].Value);
        } 

		if (data.Attributes["targetAction"] != null)
        {
            this.targetAction = int.Parse(data.Attributes["targetAction"].Value);
        } 

		if (data.Attributes["priceType"] != null)
        {
            this.priceType = int.Parse(data.Attributes["priceType"].Value);
        } 

		if (data.Attributes["price"] != null)
        {
            this.priceValue = int.Parse(data.Attributes["price"].Value);
        } 

		if (data.Attributes["sourceEffectPath"] != null)
        {
            this.sourceEffectPath = data.Attributes["sourceEffectPath"].Value;
        } 

		if (data.Attributes["targetEffectPath"] != null)
        {
            this.targetEffectPath = data.Attributes["targetEffectPath"].Value;
        } 

		if (data.Attributes["headIcon"] != null)
        {
            this.headIcon = data.Attributes["headIcon"].Value;
        } 

        if (data.Attributes["sourceScreenEffect"] != null)
        {
            this.sourceScreenEffect = data.Attributes["sourceScreenEffect"].Value;
        } 

        if (data.Attributes["targetScreenEffect"] != null)
        {
            this.targetScreenEffect = data.Attributes["targetScreenEffect"].Value;
        } 

        base.OnLoadData(data);
	}
}

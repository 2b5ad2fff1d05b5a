/*
 * Checks that PrototypeManager loads the XML tables under Resources/Data/Config. It counts the
 * records of each listed table, reads values back through the game's lookup helpers, and checks
 * that the sub-lists kept by table id are filled. It also checks that a half-truncated
 * LevelPrototype.xml is reported and skipped while the other tables still load. Every test resets
 * the player loop and loads through LoadTables, which releases the manager first and captures
 * everything printed, so the tests can search the loader's messages. The malformed-table test
 * points Resources.Root at a temporary copy, then restores the real root and reloads in finally,
 * so later tests see full data again.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// The runtime tables (Resources/Data/Config) that Game.OnLoad loads through PrototypeManager.
/// </summary>
public class DataTests
{
	/// <summary>
	/// Each name is an XML file, without its extension, in the config folder. The type attribute on
	/// the file's root element names the prototype class whose loaded instances are counted.
	/// </summary>
	static readonly string[] Tables = { "AudioPrototype", "LanguagePrototype", "Area", "Constellation", "InteractPrototype",
		"LevelPrototype", "RolePrototype", "BarragePrototype", "ContestPrototype", "ShopPrototype" };

	/// <summary>Loads the tables as Game.OnLoad does; returns what was printed meanwhile.</summary>
	static string LoadTables()
	{
		// Both streams go to one writer, so messages on either appear in the returned text. The
		// finally block restores them even when loading throws; otherwise later tests would keep
		// printing into this writer.
		TextWriter oldOut = Console.Out, oldError = Console.Error;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Console.SetError(output);
		try
		{
			PrototypeManager.Instance.Release();
			PrototypeManager.Instance.LoadConfigData(0, 0);
		}
		finally
		{
			Console.SetOut(oldOut);
			Console.SetError(oldError);
		}
		return output.ToString();
	}

	static string ConfigFolder(string resourcesRoot)
	{
		return Path.Combine(resourcesRoot, "Data", "Config");
	}

	[Fact]
	public void StartUpLoadsEveryRecordOfEveryTable()
	{
		UnityEngine.PlayerLoop.Reset();
		string output = LoadTables();

		// The first string is part of the malformed-table message asserted in the last test.
		// Neither it nor the table-not-found message may be printed on a clean load.
		Assert.DoesNotContain("配置表", output);
		Assert.DoesNotContain("没找到此表", output);
		foreach (string table in Tables)
		{
			XElement root = XDocument.Load(Path.Combine(ConfigFolder(UnityEngine.Resources.Root), table + ".xml")).Root;
			string type = root.Attribute("type").Value;
			// Records are matched to a table by runtime class name. The count therefore equals the
			// XML element count only when each table has its own prototype class and every child
			// element becomes one record.
			int loaded = PrototypeManager.Instance.dicAllPrototypeData.Values.Count(p => p.GetType().Name == type);
			Assert.True(loaded > 0, table);
			Assert.Equal(root.Elements().Count(), loaded);
		}
	}

	[Fact]
	public void LookupsReturnTheRecordValues()
	{
		UnityEngine.PlayerLoop.Reset();
		LoadTables();

		Assert.Equal("狼人", GameLanguageHelp.GetLangIdentity(EnumPlayerIdentity.Werewolf));
		Assert.Equal(2, Utilities.GetLevelPrototype(150).level);
		Assert.Equal("白羊座", GameLanguageHelp.GetLangConstellation(1));
	}

	/// <summary>The sub-tables listed by table id (the first 4 digits of a pid).</summary>
	[Theory]
	[InlineData(TableIdDefine.Tab_AREA)]
	[InlineData(TableIdDefine.Tab_CONSTELLATION)]
	[InlineData(TableIdDefine.TAB_LEVEL)]
	[InlineData(TableIdDefine.TAB_INTERACT)]
	[InlineData(TableIdDefine.TAB_BARRAGE)]
	[InlineData(TableIdDefine.TAB_SHOP)]
	public void SubTablesListedByTableIdAreFilled(int tableId)
	{
		UnityEngine.PlayerLoop.Reset();
		LoadTables();

		Assert.NotEmpty(PrototypeManager.Instance.GetPrototypeList<BasePrototype>(tableId));
	}

	[Fact]
	public void MalformedTableIsLoggedAndSkippedWhileTheOthersLoad()
	{
		UnityEngine.PlayerLoop.Reset();
		string resources = UnityEngine.Resources.Root;
		string temp = Path.Combine(Path.GetTempPath(), "DataTests_" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(ConfigFolder(temp));
		foreach (string file in Directory.GetFiles(ConfigFolder(resources)))
			File.Copy(file, Path.Combine(ConfigFolder(temp), Path.GetFileName(file)));
		string broken = Path.Combine(ConfigFolder(temp), "LevelPrototype.xml");
		string text = File.ReadAllText(broken);
		// Keeping only the first half of the text leaves elements unclosed, so the file can no
		// longer be parsed as XML.
		File.WriteAllText(broken, text.Substring(0, text.Length / 2));

		try
		{
			UnityEngine.Resources.Root = temp;
			string output = LoadTables();

			Assert.Contains("配置表文件格式错啦！！！！！  name = LevelPrototype", output);
			Assert.Empty(PrototypeManager.Instance.GetPrototypeList<LevelPrototype>(TableIdDefine.TAB_LEVEL));
			Assert.Equal("狼人", GameLanguageHelp.GetLangIdentity(EnumPlayerIdentity.Werewolf));
			Assert.NotEmpty(PrototypeManager.Instance.GetPrototypeList<ShopPrototype>(TableIdDefine.TAB_SHOP));
		}
		finally
		{
			UnityEngine.Resources.Root = resources;
			Directory.Delete(temp, true);
			// Reloads from the real folder so that later tests in the same process don't find an
			// empty level table.
			LoadTables();
		}
	}
}

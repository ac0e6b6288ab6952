// Stands in for the game's FiveRocks (Tapjoy) event reporter. It lives with the game, not in
// stubs/Outside, because its calls take the game's own enums (eHEARTS_CONSUME, GAME.eHEARTS_INFLOW)
// and stage types. There is no analytics service here: every event is dropped.
using Teldetec.Framework.Stage;

public class FiveRocksEventManager
{
	private FiveRocksEventManager()
	{
	}

	/// <summary>A named placement (a screen or an action) was reached.</summary>
	public void Placement(string strPlacement)
	{
	}

	public void HeartsConsume(eHEARTS_CONSUME eConsume, int i32Hearts)
	{
	}

	public void HeartsInflow(GAME.eHEARTS_INFLOW eInflow, long i64Hearts)
	{
	}

	public void PurchaseItem(int i32MallIndex)
	{
	}

	public void QuestComplete(string strQuestUnique)
	{
	}

	public void BabelTowerParty(int i32PartyCount)
	{
	}

	public void SolCompose(int i32Count)
	{
	}

	public void SolRecruit(int i32Count)
	{
	}

	public void StageFunnelsLog(Scene.Type eScene)
	{
	}
}

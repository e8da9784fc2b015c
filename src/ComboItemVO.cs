using System.Collections.Generic;

/// <summary>
/// A combo: its skill and the cards that make it.
/// </summary>
public class ComboItemVO
{
	public int skill;
	public List<DeckItemVO> deckItems = new List<DeckItemVO>();
}

/*
 * Builds in-memory lists of good and evil cards with fixed names and defense values, and finds a
 * card by its exact nombre. Each Card constructor reads and writes its PlayerPrefs entries, so
 * creating a DBCards resets every card's saved action value to its defensa.
 */
using System.Collections.Generic;
using UnityEngine;

public class DBCards : Object
{
    public List<Card> buenos_cartas;
    public List<Card> malos_cartas;
	
    public DBCards()
    {
        FillCartasBuenos();
        FillCartasMalos();
    }
	
	public void FillCartasBuenos()
	{
	    // Every card passes block 0, which is used only when no block is saved.
	    buenos_cartas = new List<Card>(6);
	    buenos_cartas.Add(new Card("Ac", "AC", 40, 0, 0, 0));
		buenos_cartas.Add(new Card("Ti", "TI", 30, 0, 0, 0));
		buenos_cartas.Add(new Card("Mel", "MEL", 35, 0, 0, 1));
        buenos_cartas.Add(new Card("Ac2", "AC", 45, 0, 0, 0));
        buenos_cartas.Add(new Card("Ti2", "TI", 35, 0, 0, 0));
        buenos_cartas.Add(new Card("Mel2", "MEL", 40, 0, 0, 1));
	}
	
	public void FillCartasMalos()
	{
        malos_cartas = new List<Card>(9);
        malos_cartas.Add(new Card("MiniChupper", "Chupper", 25, 0, 0, 0));
        malos_cartas.Add(new Card("Chupper", "Chupper", 25, 0, 0, 0));
        malos_cartas.Add(new Card("MiniMrFlof", "Mr. Flof", 30, 0, 0, 0));
        malos_cartas.Add(new Card("MrFlof", "Mr. Flof", 30, 0, 0, 0));
        malos_cartas.Add(new Card("MiniMrsHa", "Mrs. Ha", 35, 0, 0, 1));
        malos_cartas.Add(new Card("MrsHa", "Mrs. Ha", 35, 0, 0, 1));
        malos_cartas.Add(new Card("MiniLordFear", "Lord Fear", 40, 0, 0, 0));
        malos_cartas.Add(new Card("LordFear", "Lord Fear", 40, 0, 0, 0));
        malos_cartas.Add(new Card("Malaktic", "Malaktic", 50, 0, 0, 0));
	}
	
	public Card LoadBuenosCardByName(string name)
	{
	    // Matching is exact and case-sensitive, and the first match wins. A missing name returns
	    // null, so callers that read .actios on the result, as Character does, need a listed name.
	    for (int i = 0; i < buenos_cartas.Count; i++)
	    {
	        if (buenos_cartas[i].nombre == name)
	        {
	            return buenos_cartas[i];
	        }
	    }

	    return null;
	}
	
	public Card LoadMalosCardByName(string name)
	{
        // A name that is not found returns null.
        for (int i = 0; i < malos_cartas.Count; i++)
		{
            if (malos_cartas[i].nombre == name)
			{
				return malos_cartas[i];
			}
		}
		
		return null;
	}
}

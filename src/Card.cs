/*
 * Holds one card's stats and keeps its boost, action value, block and world position in
 * PlayerPrefs under keys built from nombre. Its getters reread the saved values instead of relying
 * on the fields.
 */
using UnityEngine;

public class Card
{
    public string nombre;
    public string realnombre;
    public int defensa;
    public int actios;
    public int bando;
    public int boost;
    public int posWorld;
    public int sex;
    public int block = 1;

    public Card(string nombre, string realnombre, int defensa, int bando, int block = 1, int sex = 0)
    {
        this.nombre = nombre;
        this.realnombre = realnombre;
        this.defensa = defensa;
        actios = defensa;
        this.bando = bando;
        this.sex = sex;
        boost = PlayerPrefs.GetInt(nombre, 0);
        // A saved block wins over the block argument, which acts only as the first-run default.
        // setBlock then writes the chosen value back.
        this.block = PlayerPrefs.GetInt(nombre + "_block", block);
        posWorld = PlayerPrefs.GetInt(nombre + "_pos", 0);
        // Writes defensa as the saved action value on every construction, replacing whatever was
        // saved before.
        setActios(actios);
        setBlock(this.block);
    }

    public void setBoost(int boost)
    {
        // The saved value (0 if none) is reloaded first. The total is capped at 10 and floored at
        // 0. Example: saved 3 plus 4 gives 7.
        this.boost = PlayerPrefs.GetInt(nombre, 0);
        // A negative argument lowers the total. Saved 2 plus -5 gives -3, which the floor turns
        // into 0. Saved 8 plus 5 reaches the cap, so the result is 10.
        if (this.boost + boost < 10)
        {
            this.boost += boost;
        }
        else
        {
            this.boost = 10;
        }

        if (this.boost <= 0)
        {
            this.boost = 0;
        }

        PlayerPrefs.SetInt(nombre, this.boost);
    }

    public void minusBoost(int minus)
    {
    }

    public int getBoost()
    {
        boost = PlayerPrefs.GetInt(nombre, 0);
        return boost;
    }

    public void setActios(int actios)
    {
        PlayerPrefs.SetInt(nombre + "_actios", actios);
    }

    public int getActios()
    {
        // The fallback of 0 applies only if no Card with this nombre has been constructed.
        actios = PlayerPrefs.GetInt(nombre + "_actios", 0);
        return actios;
    }

    public int getBlock()
    {
        block = PlayerPrefs.GetInt(nombre + "_block", 1);
        return block;
    }

    public void setBlock(int value)
    {
        block = value;
        PlayerPrefs.SetInt(nombre + "_block", value);
    }

    public int getPosInWorld()
    {
        posWorld = PlayerPrefs.GetInt(nombre + "_pos", 1);
        return posWorld;
    }

    public void setPosInWorld(int pos)
    {
        posWorld = pos;
        PlayerPrefs.SetInt(nombre + "_pos", pos);
    }
}

// Stands in for the JSONObject plugin: parses JSON text (objects, arrays, strings, numbers, true/false/null) into a tree indexed by position or key.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
    // Text of a scalar (string contents, number or true/false); null for objects, arrays and null.
    public string str;
    private List<JSONObject> list;
    private List<string> keys;

    private JSONObject()
    {
    }

    // Text that is not valid JSON gives an object with no value, as an empty reply does.
    public JSONObject(string text)
    {
        try
        {
            int i = 0;
            JSONObject o = Parse(text, ref i);
            Skip(text, ref i);
            if (i == text.Length)
            {
                str = o.str;
                list = o.list;
                keys = o.keys;
            }
        }
        catch (System.Exception)
        {
        }
    }

    // The element at that position of an array (or object); null when there is none.
    public JSONObject this[int index]
    {
        get { return list != null && index >= 0 && index < list.Count ? list[index] : null; }
    }

    // The value of that key of an object; null when there is none.
    public JSONObject this[string key]
    {
        get
        {
            int k = keys == null ? -1 : keys.IndexOf(key);
            return k < 0 ? null : list[k];
        }
    }

    private static void Skip(string s, ref int i)
    {
        while (i < s.Length && char.IsWhiteSpace(s[i]))
        {
            i++;
        }
    }

    private static void Expect(string s, ref int i, char c)
    {
        Skip(s, ref i);
        if (s[i++] != c)
        {
            throw new System.FormatException("expected " + c);
        }
    }

    private static JSONObject Parse(string s, ref int i)
    {
        Skip(s, ref i);
        JSONObject o = new JSONObject();
        char c = s[i];
        if (c == '{' || c == '[')
        {
            char end = c == '{' ? '}' : ']';
            o.list = new List<JSONObject>();
            if (c == '{')
            {
                o.keys = new List<string>();
            }
            i++;
            Skip(s, ref i);
            if (s[i] == end)
            {
                i++;
                return o;
            }
            while (true)
            {
                if (o.keys != null)
                {
                    Skip(s, ref i);
                    if (s[i] != '"')
                    {
                        throw new System.FormatException("expected key");
                    }
                    o.keys.Add(ReadString(s, ref i));
                    Expect(s, ref i, ':');
                }
                o.list.Add(Parse(s, ref i));
                Skip(s, ref i);
                if (s[i] == end)
                {
                    i++;
                    return o;
                }
                Expect(s, ref i, ',');
            }
        }
        if (c == '"')
        {
            o.str = ReadString(s, ref i);
            return o;
        }
        foreach (string w in new[] { "true", "false", "null" })
        {
            if (string.CompareOrdinal(s, i, w, 0, w.Length) == 0)
            {
                i += w.Length;
                o.str = w == "null" ? null : w;
                return o;
            }
        }
        int start = i;
        while (i < s.Length && "+-.eE0123456789".IndexOf(s[i]) >= 0)
        {
            i++;
        }
        o.str = s.Substring(start, i - start);
        double.Parse(o.str, NumberStyles.Float, CultureInfo.InvariantCulture);
        return o;
    }

    private static string ReadString(string s, ref int i)
    {
        StringBuilder b = new StringBuilder();
        i++;
        while (s[i] != '"')
        {
            char c = s[i++];
            if (c == '\\')
            {
                c = s[i++];
                int e = "bfnrt".IndexOf(c);
                if (e >= 0)
                {
                    c = "\b\f\n\r\t"[e];
                }
                else if (c == 'u')
                {
                    c = (char)int.Parse(s.Substring(i, 4), NumberStyles.HexNumber);
                    i += 4;
                }
            }
            b.Append(c);
        }
        i++;
        return b.ToString();
    }
}

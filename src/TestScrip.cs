/*
 * On Awake, shuffles the characters of someString into random order and logs each one on its own
 * line.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestScrip : MonoBehaviour
{
    public string someString;


    public List<char> MakeAnagram (string s)
    {
        // A null someString throws here, and an empty one yields an empty list.
        char[] charStr = s.ToCharArray ();
        List<char> listChar = new List<char> ();
        List<int> listIndex = new List<int> ();

        for (int i = 0; i < charStr.Length; i++)
        {
            listIndex.Add (i);
        }

        // Each pass picks a random remaining index and removes it, so each character is used once;
        // for "abc", indices [0,1,2] shrink to empty after three picks.
        while (listIndex.Count > 0)
        {
            int tmpindex = UnityEngine.Random.Range (0, listIndex.Count);
            listChar.Add (charStr [listIndex [tmpindex]]);
            listIndex.RemoveAt (tmpindex);
        }

        return listChar;
    }

	void Awake ()
    {
        List<char> anagram = MakeAnagram (someString);

        foreach (char c in anagram) 
        {
            Debug.Log (c);
        }
    }
}

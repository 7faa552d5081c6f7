/*
 * Keeps the player's gold as one number in status.txt and rewrites the file on every change. Load
 * must run before reading.
 */
using UnityEngine;

public class Status : MonoBehaviour
{
    const string file_name = "status.txt";
    int gold;

    public void Load()
    {
        string line = FileManager.ReadStringFromFile(file_name);
        // A null read starts at 0; text that isn't an integer makes int.Parse throw.
        gold = line == null ? 0 : int.Parse(line);
    }

    public int GetGold()
    {
        return gold;
    }

    public void AddGold(int n)
    {
        gold += n;
        FileManager.WriteStringToFile(gold.ToString(), file_name);
    }

    public void RemoveGold(int n)
    {
        // Removing never checks the balance, so gold can go below zero.
        AddGold(-n);
    }
}

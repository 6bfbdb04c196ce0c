/*
 * Serializable save data: a new save has a balance of 100, one level unlocked, car 0 selected, and
 * five car entries of which only the first is unlocked.
 */
using UnityEngine;

[System.Serializable]
public class GameData
{
    
    public int balance;
    public int levelsUnlocked; 
    public int selectedCar; 
    public CarData[] carData = new CarData[5];

    public GameData()
    {
        balance = 100;
        levelsUnlocked = 1;
        selectedCar = 0;
        InitializeCarNames();
    }

    public void InitializeCarNames()
    {
        for (int i = 0; i < carData.Length; i++)
        {
            carData[i] = new CarData();
        }   
          carData[0].unlocked = true;
    }
}

/*
 * Persists a train with Easy Save (ES3). SaveTrain writes the traits, the car assets, each car's
 * asset name in the same order, and the maximum car count. LoadTrain reads the cars and traits
 * back and repairs any car whose sprite or next-car link is missing by reloading that asset by
 * name from Resources. It then hands the list to the train to rebuild.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.Serialization;

public class TrainData : MonoBehaviour
{
    Train train;
    private bool canSave = true;

    public void SaveTrain()
    {
        if (canSave)
        {
            ES3.Save("TrainTraitsTest", train.soTrainTraits);
            List<SOTrainCar> tempListTrainCar = new List<SOTrainCar>();
            List<string> tempListPath = new List<string>();
            foreach (TrainCar trainCar in train.trainCars)
            {
                tempListTrainCar.Add(trainCar.soTrainCar);
                tempListPath.Add(trainCar.soTrainCar.name);
            }
            ES3.Save("TrainLists", tempListTrainCar);
            ES3.Save<List<string>>("TrainSOPath", tempListPath);
            ES3.Save("trainiMax",train.maxCapacityTrainCars);
        }
    }

    public void LoadTrain()
    {
        // The train is fetched here as well as in Start, so loading does not depend on Start
        // having run first.
        train = GetComponent<Train>();
        if (ES3.KeyExists("TrainLists"))
        {
            // Each load returns its default list when the key is missing; the name list is read at
            // the same index as the car list, so it must be at least as long.
            List<SOTrainCar> tempListTrainCar = ES3.Load<List<SOTrainCar>>("TrainLists", new List<SOTrainCar>());
            List<string> tempListPath = ES3.Load<List<string>>("TrainSOPath", new List<string>());

            if (tempListTrainCar != null)
            {
                // 기존 리스트 초기화
                train.curCapacityTrainCars = 0;
                train.soTrainTraits = ES3.Load<List<SOTrainTrait>>("TrainTraitsTest", train.soTrainTraits);

                for (int i = 0; i < tempListTrainCar.Count; i++)
                {
                    Debug.Log("tmep name : " + tempListTrainCar[i].name);
                    // Example: if car 2 loads without a sprite, the asset at
                    // ScriptableObjects/TrainCarContent/ plus saved name 2 supplies its name,
                    // sprite and next car.
                    if (tempListTrainCar[i].sprite == null || tempListTrainCar[i].nextSOTrainCar == null)
                    {
                        var tempSO = Resources.Load<SOTrainCar>("ScriptableObjects/TrainCarContent/" + tempListPath[i]);
                        tempListTrainCar[i].name = tempListPath[i];
                        tempListTrainCar[i].sprite = tempSO.sprite;
                        tempListTrainCar[i].nextSOTrainCar = tempSO.nextSOTrainCar;
                    }
                }




                // 저장된 리스트를 현재 리스트에 추가
                train.initSOTrainCars = tempListTrainCar;
                train.InitTrainCars();

                Debug.Log("Loading successfully executed.");
            }
            else
            {
                Debug.Log("Loaded train list is null.");
                // Both fallbacks rebuild the train from the initSOTrainCars it already holds.
                train.InitTrainCars();
            }
        }
        else
        {
            Debug.Log("No saved train list found.");
            train.InitTrainCars();
        }
    }

    // 게임 시작 시 초기화

    private void Start()
    {
        train = GetComponent<Train>();
    }
}

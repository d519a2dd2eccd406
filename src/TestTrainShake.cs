/*
 * Every timerThreshold seconds, starts a coroutine that plays the Rattle animation on the tracked
 * train cars in turn, 0.15 seconds apart. SetModules, AddModules and RemoveModules keep the car
 * list current.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestTrainShake : MonoBehaviour
{
    [SerializeField]
    private float timerThreshold;
    [SerializeField]
    private float height;
    [SerializeField]
    private List<GameObject> modules = new List<GameObject>();

    private float timer = 0f;

    public void SetModules(List<TrainCar> _cars)
    {
        foreach(TrainCar car in _cars)
        {
            modules.Add(car.gameObject);
        }
    }
    
    public void AddModules(TrainCar _trainCar)
    {
        modules.Add(_trainCar.gameObject);
    }

    public void RemoveModules(TrainCar _trainCar)
    {
        modules.Remove(_trainCar.gameObject);
    }

    private void Update()
    {
        timer += Time.deltaTime;
        
        if(timer > timerThreshold)
        {
            timer = 0f;
            
            if(modules.Count > 0)
            {
                ShakeModule();
            }
        }
    }

    private void ShakeModule()
    {
        StartCoroutine("ShakeEachModule");
    }

    private IEnumerator ShakeEachModule()
    {
        // The loop starts at index 1, so the first module never rattles.
        for(int i = 1; i < modules.Count; ++i)
        {
            // Every module needs a TrainCarShakeModule; otherwise GetComponent returns null and
            // this line throws.
            modules[i].GetComponent<TrainCarShakeModule>().Rattle();
            yield return new WaitForSeconds(0.15f);
        }
    }
}

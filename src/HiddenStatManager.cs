/*
 * Holds five hidden-stat components assigned in the Inspector and exposes them through read-only
 * getters. StatInit and UpdateLocalizingString each forward the same call to all five, in the
 * order zeal, improvement, pioneering, training, academy.
 */
using UnityEngine;

public class HiddenStatManager : Singleton<HiddenStatManager>
{
    [SerializeField] private HiddenStatImprovement improvement;
    [SerializeField] private HiddenStatPioneering pioneering;
    [SerializeField] private HiddenStatTraining training;
    [SerializeField] private HiddenStatZeal zeal;
    [SerializeField] private HiddenStatAcademyTurn academy;

    [HideInInspector] public HiddenStatImprovement Improvement => improvement;
    [HideInInspector] public HiddenStatPioneering Pioneering => pioneering;
    [HideInInspector] public HiddenStatTraining Training => training;
    [HideInInspector] public HiddenStatZeal Zeal => zeal;
    [HideInInspector] public HiddenStatAcademyTurn Academy => academy;

    public void StatInit()
    {
        // An Inspector field left empty throws on its call here, and the stats after it are then
        // not initialized.
        Zeal.StatInit();
        Improvement.StatInit();
        Pioneering.StatInit();
        Training.StatInit();
        Academy.StatInit();
    }

    public void UpdateLocalizingString()
    {
        Zeal.UpdateLocalizingString();
        Improvement.UpdateLocalizingString();
        Pioneering.UpdateLocalizingString();
        Training.UpdateLocalizingString();
        Academy.UpdateLocalizingString();
    }
}

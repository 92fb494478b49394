/*
 * Each time the object is enabled, shows one randomly chosen model and hands the renderModels
 * entry at the same index to the health script, so the two arrays must line up and renderModels
 * must be at least as long as Models.
 */
using System;
using UnityEngine;

public class PlaneModelSeletion : MonoBehaviour
{
  public GameObject[] Models;
  public GameObject[] renderModels;
  public HealthScript healthScript;

  private void OnEnable()
  {
    this.DisableAll();
    int index = new System.Random().Next(0, this.Models.Length);
    this.Models[index].SetActive(true);
    this.healthScript.renderObject = this.renderModels[index];
  }

  private void DisableAll()
  {
    for (int index = 0; index < this.Models.Length; ++index)
      this.Models[index].SetActive(false);
  }
}

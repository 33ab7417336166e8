/*
 * Shows the single object matching a 1-based level and hides all the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventImageChanger : MonoBehaviour {

    /// <summary>表示、非表示にするオブジェクトのリスト</summary>
    [SerializeField]
    List<GameObject> _objects;


    /// <summary>イメージ変更</summary>
    public void changeImage(int level) {
        for (int i = 0; i < _objects.Count; i++) {
            // For example, level 2 activates _objects[1]. A level of 0, or one above the count,
            // leaves every object hidden.
            if(i == level - 1) {
                _objects[i].SetActive(true);
            }
            else {
                _objects[i].SetActive(false);
            }
        }
    }
}

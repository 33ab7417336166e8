/*
 * On Start, fills the Text with StaticTextManager's string for the configured tutorial key.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialText : MonoBehaviour {
    [SerializeField] private StaticTextKey.TUTORIAL_KEY _key;

    [SerializeField] private Text _text;

    public StaticTextKey.TUTORIAL_KEY TutorialKey { get { return _key; } }

    void Start() {
        _text.text = StaticTextManager.Instance.getText(_key);
    }
}

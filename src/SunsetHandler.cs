/*
 * Tints an overlay Image by elapsed day time: first the clear morning colour, then the sunset
 * colour fading in, then a blend from sunset to night before the day ends. Each scene load reads
 * the saved morning hour to size the day. Update polls the shared day timer every frame and skips
 * while the timer is paused or while a fade has not yet reached full.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SunsetHandler : MonoBehaviour {
    [SerializeField] private Image _sunsetImage;

    [SerializeField] private Color _colorMorning= new Color(0f, 0f, 0f, 0f);
    [SerializeField] private Color _colorSunset = new Color(1f, 0.5f, 0f, 100f/255f);
    [SerializeField] private Color _colorNight = new Color(0f, 0f, 0.1f, 130f / 255f);

    private static float TIME_CHANGE_SPEED = 24f;
    private static float TIME_WAIT = 6f;

    private float _maxTime = ConstData.INIT_VALUE;

    void Awake() {
        updateColor(_colorMorning);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode) {
        var modeGetter = AllDataAccessor.Instance.getMode();
        var playerData = modeGetter.addModeInfo(DataKey.DATAKEY_PLAYER_INFO, modeGetter.getMode());

        int morning = ES2.Load<int>(playerData + DataKey.TAG_PLAYER_MORNING);
        _maxTime = (ConstData.TIME_END_DAY - morning) * ConstData.TIME_HOUR;
    }

    void Update() {
        if((FadeManager.Instance.isFading && !FadeManager.Instance.isFadeMax)
            || AllDataAccessor.Instance.getDayTimer().Pause) {
            return;
        }

        float spendTime = AllDataAccessor.Instance.getDayTimer().getSpendTime();

        Color nextColor;
        // Each phase spans 30 (24 of change plus 6 of hold). With _maxTime 180, the morning colour
        // holds before 120 and sunset alpha rises from 120 to 144, then holds until 150. The
        // sunset-to-night blend runs from 150 to 174, and night holds after that.
        if(spendTime >= _maxTime - (TIME_CHANGE_SPEED + TIME_WAIT)) {
            float t = spendTime - (_maxTime - (TIME_CHANGE_SPEED + TIME_WAIT));
            float rate = t / TIME_CHANGE_SPEED;
            rate = Mathf.Clamp(rate, 0, 1);

            float r = (_colorNight.r - _colorSunset.r) * rate + _colorSunset.r;
            float g = (_colorNight.g - _colorSunset.g) * rate + _colorSunset.g;
            float b = (_colorNight.b - _colorSunset.b) * rate + _colorSunset.b;
            float a = (_colorNight.a - _colorSunset.a) * rate + _colorSunset.a;

            nextColor = new Color(r,g,b,a);
        }
        else if(spendTime >= _maxTime - (TIME_CHANGE_SPEED + TIME_WAIT)*2) {
            float t = spendTime - (_maxTime - (TIME_CHANGE_SPEED + TIME_WAIT)*2);
            float rate = t / TIME_CHANGE_SPEED;
            rate = Mathf.Clamp(rate, 0, 1);

            // Only alpha ramps in this phase, so the sunset hue stays fixed and simply fades in
            // from transparent.
            nextColor = new Color(_colorSunset.r, _colorSunset.g, _colorSunset.b, _colorSunset.a*rate);
        }
        else {
            nextColor = _colorMorning;
        }

        updateColor(nextColor);
    }

    private void updateColor(Color color) {
        if(_sunsetImage != null) {
            _sunsetImage.color = color;
        }
    }
}

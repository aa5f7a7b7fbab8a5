/*
 * Shakes Camera.main by a random offset on each Update while the timer set by CameraShakeFunc
 * runs, then puts it back at rest.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private Vector3 _restPosition;

    private float _intensity;

    private float _timeLeft;

    public void CameraShakeFunc(float intensity, float time)
    {
        // The rest position is recorded only when no shake is running, so an overlapping shake
        // never saves a shaken position.
        if (_timeLeft <= 0)
            _restPosition = Camera.main.transform.position;

        _intensity = intensity;
        _timeLeft = time;
    }

    private void Update()
    {
        if (_timeLeft <= 0)
            return;

        _timeLeft -= Time.deltaTime;

        Vector3 offset = new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f)) * _intensity * 0.02f;

        Camera.main.transform.position = _timeLeft > 0 ? _restPosition + offset : _restPosition;
    }
}

/*
 * Contract for receiving a pause or resume flag through applicationPause.
 */
using UnityEngine;

public interface ApplicationPauseInterface {
    void applicationPause(bool pause);
}

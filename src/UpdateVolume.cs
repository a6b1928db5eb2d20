/*
 * Keeps the attached AudioSource silent unless the in-game or idol menu view is active. Otherwise
 * it scales the volume captured at wake by the global sound volume.
 */
using UnityEngine;

public class UpdateVolume : MonoBehaviour
{
private float origVolume;

void Awake()
{
if(GetComponent<AudioSource>()!=null)
{
origVolume = GetComponent<AudioSource>().volume;
}
// Applies the volume once at wake, so it is set before the first frame.
Update();
}

// Update is called once per frame
void Update ()
{
if(GetComponent<AudioSource>()!=null && UIManagerOz.SharedInstance!=null && AudioManager.SharedInstance!=null && UIManagerOz.SharedInstance.inGameVC!=null && UIManagerOz.SharedInstance.idolMenuVC!=null)
{
if(!UIManagerOz.SharedInstance.inGameVC.gameObject.active && !UIManagerOz.SharedInstance.idolMenuVC.gameObject.active )
{
GetComponent<AudioSource>().volume = 0;
}
else
{
GetComponent<AudioSource>().volume = origVolume * AudioManager.SharedInstance.SoundVolume;
}
}
}
}

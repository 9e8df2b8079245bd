using UnityEngine;

public class Activator : MonoBehaviour 
{

	AudioSource sound;
	Animation anima;
	Transform fol;
	float soundDist;//дистанция, на которую уменьшается звук
	float aheadDistance;
	public float onDist;//включить дистанцию до начала отсчета звука
	bool activated;
	public Transform [] enemyActivatedBefore;
	public Transform[] enemyActivatedAfter;

	private float _transformPositionZ;
	AnimationState animaState;
	
	void Start()
	{

		activated = false;//инициализация значения переменной
		soundDist = 20 ;
		
		// Early levels widen the trigger distance: Stroika_Block_5 by 18, every other block by 8.
		if(GAME_CONTROLLER.Level < 6) 
		{  
			if(gameObject.name.Contains("Stroika_Block_5")){
					onDist +=18;
			}
			else
			{
				onDist +=8;
			}
		}
		
		fol = GAME_CONTROLLER.HeroTransform;//инициализация Транформ ИГРОКА
		if (gameObject.GetComponent<AudioSource>() != null)
			sound = gameObject.GetComponent<AudioSource>();//инициализация лпаера
		
		if (gameObject.GetComponent<Animation>() != null) 
		{
			anima = gameObject.GetComponent<Animation>();
			anima.wrapMode = WrapMode.Once;
		}
		// Before-enemies start shown and after-enemies hidden; activation swaps them once.
		foreach(Transform partEnemyActivatedBefore in enemyActivatedBefore)
		{
			partEnemyActivatedBefore.gameObject.SetActive(true);
		}
		foreach(Transform partEnemyActivatedAfter in enemyActivatedAfter)
		{
			partEnemyActivatedAfter.gameObject.SetActive(false);
		}
	}

	[ContextMenu("Restore_Block_Animation")]
	public void RestoreBlockAnimation()//реверс
	{
		if(anima != null)
			anima[anima.clip.name].time = 0;
	}

	void OnEnable()
	{
		// Z is cached on enable, so a block moved afterwards keeps measuring from its old
		// position.
		_transformPositionZ = transform.position.z;
	}

	void OnDisable()
	{
	}
	
	void FixedUpdate () 
	{
		if (!activated) 
		{ // есди не активирован
			aheadDistance = _transformPositionZ - fol.position.z;
			// Positive only while the block is still ahead of the player. Activation also needs an
			// AudioSource; without one, the animation and enemies never switch.
			if (aheadDistance > 0)    //если фолловинг по оси Z
			if (sound != null && aheadDistance< onDist) 
			{//если родитель по Z меньше Вкл дистанции
				print ("ACTIVE!!!!");
					activated = true;//то активним обьект
					sound.enabled=true;
					if(anima != null)
					{
						anima.enabled = true;//курим скрипт
						anima.Play();
					}
					foreach(Transform tbefore in enemyActivatedBefore)
					{
						tbefore.gameObject.SetActive(false);
					}
					foreach(Transform tafter in enemyActivatedAfter)
					{
						tafter.gameObject.SetActive(true);
					}
				}
		}
		// After activation aheadDistance keeps following the player, so the volume changes with distance.
		aheadDistance = _transformPositionZ - fol.position.z;
		if (sound != null && sound.isActiveAndEnabled&&aheadDistance>0) {
			// Example: onDist 10, aheadDistance 5 gives (12-5)/10*1.6 = 1.12, times 1.8 = 2.016 times
			// SoundVolume; AudioSource clamps volume to 0..1.
			sound.volume = ((onDist*1.2f - aheadDistance) / onDist*1.6f)*UserSettings.SoundVolume*1.8f;
			
		}
	}
	}

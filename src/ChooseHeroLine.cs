/*
 * Handles one hero button in a row of sibling buttons. Start decides if the hero is locked, from
 * the "Santa" setting or from LevelSelect's stars and crutch totals, and sets up the avatar,
 * tweens and sibling list. ButtonClick selects a hero by writing static LevelSelect fields and
 * deactivating the hero selected before. Deactivate reverses one selection.
 */
using UnityEngine;


    public class ChooseHeroLine : MonoBehaviour {
		public bool Santa;
		public bool chosen;
        public bool locked;
		[Header("Need to Unlock")]
        public int           stars;
        public UILabel        starsLabel;
        public int           crutch;
        public UILabel        crutchLabel;
        [Header("Textures")]
        public Texture        on;
        public Texture        off;
        private TweenScale   tween;
        private UITexture    currentTexture;
		[Header("Icon")]
		public UIWidget child;
		[Header("Avatar")]
        public Texture        avatarOpen;
        public Texture        avatarLock;
        public GameObject locker;
        public GameObject needToOpen;
        public TweenPosition avatarPos;
        private TweenAlpha   avatarAlpha;
        private ChooseHeroLine[] heroesBut;

		void Start () {
			chosen = false;
			if(Santa){
				// The Santa hero is unlocked by the "Santa" setting. While it is locked,
				// IfFullPackBought polls once per second from the start.
				if(PlayerPrefs.GetInt ("Santa") == 1){
					locked = false;
				}else{
					InvokeRepeating("IfFullPackBought", 0, 1);
					locked = true;
				}
			}else{
		        // Other heroes unlock only when both totals reach this hero's thresholds.
		        if(LevelSelect.stars >= stars && LevelSelect.crutch >= crutch){
		          locked = false;
		        }else{
		          locked = true;
		        }
			}
            // Lock visuals appear only when starsLabel is assigned. Without it, a locked hero
            // still shows the open avatar.
            if(locked && starsLabel != null){
                avatarPos.gameObject.GetComponent<UITexture>().mainTexture = avatarLock;
              	locker.SetActive(true);
				if(needToOpen != null)
					needToOpen.SetActive(true);
            }else{
                avatarPos.gameObject.GetComponent<UITexture>().mainTexture = avatarOpen;
                locker.SetActive(false);
				if(needToOpen != null)
					needToOpen.SetActive(false);
            }
			avatarPos.gameObject.SetActive(false);
			avatarAlpha = avatarPos.gameObject.GetComponent<TweenAlpha>();
			tween = GetComponent<TweenScale>();
			tween.enabled = false;
			currentTexture = GetComponent<UITexture>();
			// ButtonClick indexes this array with heroRunners - 1, so each button's name must be
			// its 1-based position in this list.
			heroesBut = transform.parent.GetComponentsInChildren<ChooseHeroLine>();
            if(starsLabel != null){
                starsLabel.text = stars.ToString();
                crutchLabel.text = crutch.ToString();
            }
	    }
	    
        void Update () {
        }
       	public void ButtonClick(){
			SoundPlayer.Instance.Play("click");
	        if (!chosen) {
		        // A heroRunners value of 0 means no hero is selected, so there is nothing to
		        // deactivate.
		        if (LevelSelect.heroRunners != 0) {
                        heroesBut[LevelSelect.heroRunners - 1].Deactivate();
                    }
                    chosen = true;
                    // A locked hero can still be selected. Its lock state is copied so LevelSelect
                    // knows it.
                    LevelSelect.locked = locked;
                    LevelSelect.heroRunners = int.Parse(this.gameObject.name);
                    tween.enabled = true;
                    tween.duration = 0.3f;
                    tween.PlayForward();
                    avatarAlpha.ResetToBeginning();
                    avatarPos.gameObject.SetActive(true);
                    avatarPos.enabled = true;
                    avatarPos.ResetToBeginning();
                    avatarPos.Play();
                    currentTexture.mainTexture = on;
                    // Depths rise by 2 so the chosen button draws above its neighbours. Deactivate
                    // lowers them by 2, so the two calls must alternate to keep depths balanced.
                    this.gameObject.GetComponent<UIWidget>().depth += 2;
                    locker.GetComponent<UIWidget>().depth +=2;
				child.depth +=2;
               } else {
                   Deactivate();
               }
		}
       	public void Deactivate(){
				chosen = false;
                // The selection is reset whichever hero is chosen: locked becomes true and
                // heroRunners becomes 0.
                LevelSelect.locked = true;
                LevelSelect.heroRunners = 0;
                tween.enabled = true;
                // Shrinking takes 0.1 s, while growing in ButtonClick takes 0.3 s.
                tween.duration = 0.1f;
                tween.PlayReverse();
                avatarAlpha.enabled = true;
                avatarAlpha.ResetToBeginning();
                avatarAlpha.Play();
                currentTexture.mainTexture = off;
                this.gameObject.GetComponent<UIWidget>().depth -= 2;
                locker.GetComponent<UIWidget>().depth -= 2;
			child.depth -=2;
		}
		/// <summary>
		/// Polling callback. Once "Santa" is 1 it unlocks the hero, swaps to the open avatar and
		/// cancels further calls.
		/// </summary>
		void IfFullPackBought(){
			if(PlayerPrefs.GetInt ("Santa") == 1){
					locked = false;
					avatarPos.gameObject.GetComponent<UITexture>().mainTexture = avatarOpen;
                	locker.SetActive(false);
				if(needToOpen != null)
					needToOpen.SetActive(false);
				CancelInvoke("IfFullPackBought");
			}
		}
    }

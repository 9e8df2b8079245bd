/*
 * Builds two parallel tracks of pooled blocks ahead of the hero, 8 units of z per piece: one for
 * the player and, outside VERSUS games, one for the rival. Start picks the rotation and x from the
 * game type and map. AlternateFirstGen then lays an opening run from a shuffled order. After that,
 * each time the hero nears the gen_dot mark, FixedUpdate calls AlternateGenerateEasy and
 * AlternateGenerateEnemyEasy; both read the shared cursor i before FixedUpdate advances it.
 */
using UnityEngine;

public class GenerateRoof : MonoBehaviour {
	private int Level;
	public Transform[] Blocks;
	public Transform[] BlocksEnemy;
	public Transform[] Blocks_Stage1;
	public Transform[] Blocks_Stage1_enemy;
	public Transform[] Blocks_Stage2;
	public Transform[] Blocks_Stage2_enemy;
	public Transform[] Blocks_Stage3;
	public Transform[] Blocks_Stage3_enemy;
	public Transform[] Blocks_Stage_Constr;
	private float step = 8f;
	private float lev;
	private float lev_step;
	private float LastZ;
	private float LastZ_enemy;
	private int[] blockOrder;
	private int[] blockOrder_enemy;
	private float x;
	private float y;
	private float len;
	private float xRotate;
	private string row;
	private Vector3 gen_dot;
	private bool firstGenerate;
	private bool turn;
	private bool needGenEnemy;
	/// <summary>
	/// Cursor into blockOrder and blockOrder_enemy, shared by AlternateFirstGen, both generate
	/// methods and FixedUpdate; AlternateFirstGen leaves it at 5.
	/// </summary>
	private int i;
	private int iEnemy;
	private GameObject tempObj;
	/** Начало Процедуры
		Awake - вызывается при инициализации объеекта.*/
	void Awake () { 
		firstGenerate = false;
	} 
	/** Начало Процедуры
		Start - вызывается до того, как метод Update()  вызывается первый раз .*/
	void  Start (){
		needGenEnemy = false;
		y = 0;
		Level = PlayerPrefs.GetInt("Level");
		if(GAME_CONTROLLER.GameMode == "Story" || GAME_CONTROLLER.GameMode == "Runners") {
			if(GAME_CONTROLLER.GameType == 0) {				
				xRotate = -90f;
				switch(PlayerPrefs.GetString("Map")) {
					case "Street": {
						len = 168f;
						x = -3;
						Blocks = Blocks_Stage1;
						BlocksEnemy = Blocks_Stage1_enemy;
						gen_dot = new Vector3(x, lev, len/2f);
						break;
						}
					case "Port": {
						len = 168f;
						x = 0f;
						Blocks = Blocks_Stage2;
						BlocksEnemy = Blocks_Stage2_enemy;
						gen_dot = new Vector3(x, lev, len/2f);
						break;
						}
					case "Roof": {
						len = 168f;
						x = 0f;
						Blocks = Blocks_Stage3;
						BlocksEnemy = Blocks_Stage3_enemy;
						gen_dot = new Vector3(x, lev, len/2f);
						break;
						}
					case "":{
						len = 168f;
						x = 0f;
						Blocks = Blocks_Stage3;
						BlocksEnemy = Blocks_Stage3_enemy;
						gen_dot = new Vector3(x, lev, len/2f);
						break;
						}
				}				
			}
			if(GAME_CONTROLLER.GameType == GAME_CONTROLLER.VERSUS) {
				xRotate = 0f;
				len = 224f;
				x = 0;
				Blocks = Blocks_Stage_Constr;
				gen_dot = new Vector3(x, lev, len/2f);
			}
		// Whichever branch ran above, in these modes the trigger spacing ends as 16 (one block
		// plus one platform at step 8), and the first trigger sits at z = 10.
		len = 16f;
		gen_dot = new Vector3(x, lev, 10f);
		}
	AlternateFirstGen();
    } // Конец Процедуры
	//попеременная генерация на типе стандартной
	private void AlternateFirstGen(){
			if(GAME_CONTROLLER.GameType != GAME_CONTROLLER.VERSUS) {
				blockOrder = UnicumRandom();
				}
				else {
				blockOrder = UnicumRandom14();
				}
			// Each track opens with a plain platform, pool 0 for the player and pool 11 for the
			// rival; with LastZ starting at 0 it lands at z = 8.
			LastZ+= step;
			ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, new Vector3(x,lev, LastZ), Quaternion.Euler(xRotate,0,0));
			
			//Если не последний раунд и не Рейсы, то спаунятся босиды другого типа для нпс
			if(GAME_CONTROLLER.GameType != GAME_CONTROLLER.VERSUS) {
				// On level 0 or the Roof map the rival is handed the player's array itself, so
				// both tracks carry one sequence; otherwise it gets its own shuffle.
				if(Level == 0 || PlayerPrefs.GetString("Map") == "Roof") {
					blockOrder_enemy = blockOrder;
				} else {
					blockOrder_enemy = UnicumRandom();
				}			
				LastZ_enemy+= step;
				ObjectPool.Spawn(ObjectPool.instance.startupPools[11].prefab, new Vector3(x,lev, LastZ_enemy), Quaternion.Euler(xRotate,0,0));
				}
			
			
			// Lays the first five entries, each as a block then a platform. The player track ends
			// at 8 + 5 × 16 = 88.
			for(i = 0; i<= 4; i++){
				if(blockOrder[i] != 0) {
					LastZ+= step;
					ObjectPool.Spawn(ObjectPool.instance.startupPools[blockOrder[i]].prefab, new Vector3(x,lev,LastZ), Quaternion.Euler(xRotate,0,0));
					LastZ+= step;					
					ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, new Vector3(x,lev, LastZ), Quaternion.Euler(xRotate,0,0));					
					}
				//Если не последний раунд и не Рейсы, то и для героев тоже
				if(GAME_CONTROLLER.GameType != GAME_CONTROLLER.VERSUS && blockOrder_enemy[i] != 0) {
					LastZ_enemy+= step;
					// Rival block prefabs are offset by 11, e.g. blockOrder_enemy[i] = 3 spawns
					// startupPools[14].
					ObjectPool.Spawn(ObjectPool.instance.startupPools[blockOrder_enemy[i]+11].prefab, new Vector3(x,lev,LastZ_enemy), Quaternion.Euler(xRotate,0,0));
					LastZ_enemy+= step;					
					ObjectPool.Spawn(ObjectPool.instance.startupPools[11].prefab, new Vector3(x,lev, LastZ_enemy), Quaternion.Euler(xRotate,0,0));					
					}
			}
}
//1 RANDOM PLATFORM+BLOCK Cycle
	void AlternateGenerateEasy(){
		if(GAME_CONTROLLER.GameType != GAME_CONTROLLER.VERSUS) {
			// Once all ten entries are used, reshuffle and raise needGenEnemy, so the rival order
			// is renewed in this same step. VERSUS wraps at 13 instead and has no rival track.
			if(i == 10) {
				i = 0;
				blockOrder = UnicumRandom();
				needGenEnemy = true;
			}
		} else {
			if(i == 13) {
				i = 0;
				blockOrder = UnicumRandom14();
				}
		}		
			if(blockOrder[i] != 0){
				LastZ+= step;
				// A block goes in only while more than 8 units remain before the finish; otherwise
				// two plain platforms with DestroyIdleBlock disabled. E.g. with Distance 200, a
				// LastZ of 184 gets a block there and a platform at 192, while 192 fails 192 < 192
				// and gets platforms at 192 and 200.
				if(LastZ < GAME_CONTROLLER.Distance - 8f) {				
					ObjectPool.Spawn(ObjectPool.instance.startupPools[blockOrder[i]].prefab, new Vector3(x,lev, LastZ), Quaternion.Euler(xRotate,0,0));			
					LastZ+= step;
					ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, new Vector3(x,lev, LastZ), Quaternion.Euler(xRotate,0,0));
				} else {
					ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, new Vector3(x,lev, LastZ), Quaternion.Euler(xRotate,0,0)).gameObject.GetComponent<DestroyIdleBlock>().enabled = false;
					LastZ+= step;
					ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, new Vector3(x,lev, LastZ), Quaternion.Euler(xRotate,0,0)).gameObject.GetComponent<DestroyIdleBlock>().enabled = false;
				}
			}		
		
	}
	/// <summary>
	/// Mirrors AlternateGenerateEasy for the rival, with the same cursor i and finish test,
	/// platforms from pool 11 and block pools offset by 11.
	/// </summary>
	void AlternateGenerateEnemyEasy() {
		//То же, но для NPC
		if(Level == 0 || PlayerPrefs.GetString("Map") == "Roof") {
			if(needGenEnemy) {
				blockOrder_enemy = blockOrder;
				needGenEnemy = false;
				}
			}else {
			if(needGenEnemy) {
				blockOrder_enemy = UnicumRandom();
				needGenEnemy = false;
				}
			}
		
		if(blockOrder_enemy[i] != 0){
			LastZ_enemy+= step;
			if(LastZ_enemy < GAME_CONTROLLER.Distance - 8f) {
				ObjectPool.Spawn(ObjectPool.instance.startupPools[blockOrder_enemy[i]+11].prefab, new Vector3(x,lev, LastZ_enemy), Quaternion.Euler(xRotate,0,0));			
				LastZ_enemy+= step;
				ObjectPool.Spawn(ObjectPool.instance.startupPools[11].prefab, new Vector3(x,lev, LastZ_enemy), Quaternion.Euler(xRotate,0,0));
			} else {
				ObjectPool.Spawn(ObjectPool.instance.startupPools[11].prefab, new Vector3(x,lev, LastZ_enemy), Quaternion.Euler(xRotate,0,0)).gameObject.GetComponent<DestroyIdleBlock>().enabled = false;
				LastZ_enemy+= step;
				ObjectPool.Spawn(ObjectPool.instance.startupPools[11].prefab, new Vector3(x,lev, LastZ_enemy), Quaternion.Euler(xRotate,0,0)).gameObject.GetComponent<DestroyIdleBlock>().enabled = false;
				}
			}		
		
		}
	
	/// <summary>
	/// Fires only while 0 &lt; gen_dot.z − hero z &lt; 2: one pair per track, the mark moves on by
	/// len, and i advances. E.g. mark 10, hero at 8.5: gap 1.5 fires, next mark 26.
	/// </summary>
	void FixedUpdate () {
	    //спавн по дистанции
		if(gen_dot.z - GAME_CONTROLLER.HeroTransform.position.z < 2f) {
			if(gen_dot.z > GAME_CONTROLLER.HeroTransform.position.z) {
				AlternateGenerateEasy();
				if(GAME_CONTROLLER.GameType != GAME_CONTROLLER.VERSUS) {
					AlternateGenerateEnemyEasy();
					}
				gen_dot.z += len;
				i++;
				}
			}
	}
	//4 same vectors
	public bool V3Equal(Vector3 a, Vector3 b)
	{
	    // True when the points are under 2 units apart, since the squared distance is below 4.
	    return Vector3.SqrMagnitude(a-b) < 4f;
	}
	//уникальный временный массив
	private int[] UnicumRandom(){
		int[] temp = new int[10];
		int[] res = new int[]{1,2,3,4,5,6,7,8,9,10};
		int u = 0;		
		// Returns 1 to 10 in random order, each once. A draw still in res is written to temp[u]
		// and zeroed in res. A draw already taken leaves temp[u] unequal to it, so the loop
		// redraws without advancing u.
		while(u < res.Length){
			int rnd = Random.Range(1,11);
			for(int t = 0; t <res.Length;t++){
				if(rnd == res[t]){
					temp[u] = rnd;
					res[t] = 0;
					}
				}
			if(temp[u] != rnd){
				continue;
				}
			u++;
			}
		return temp;
		}
	//уникальный временный массив
	private int[] UnicumRandom14(){
		int[] temp = new int[13];
		int[] res = new int[]{1,2,3,4,5,6,7,8,9,10,11,12,13};
		int u = 0;		
		// Same rejection shuffle over 1 to 13 for VERSUS; Random.Range with ints excludes 14.
		while(u < res.Length){
			int rnd = Random.Range(1,14);
			for(int t = 0; t <res.Length;t++){
				if(rnd == res[t]){
					temp[u] = rnd;
					res[t] = 0;
					}
				}
			if(temp[u] != rnd){
				continue;
				}
			u++;
			}
		return temp;
		}
}

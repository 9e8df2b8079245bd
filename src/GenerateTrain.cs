/*
 * Streams a train of wagons and a tunnel of blocks ahead of the hero from the object pool. Start
 * hides the girls and ui objects, finds the Rigidbody tagged "fall", and lays the first wagon pair
 * and four tunnel blocks. FixedUpdate then adds wagon pairs at trigger marks until a final pool-8
 * wagon ends the train. It also adds tunnel blocks while the last one is within 80 units, and
 * pushes the fall body back when it slips behind.
 */
using UnityEngine;
public class GenerateTrain : MonoBehaviour {
	private int Level;
	public GameObject Loc_Train;
	public Transform[] Blocks_Train;
	public Transform[] Blocks_Tunnel;
	private float train_step = 17.075f;
	private float tunnel_step = 17.08f;
	private float train_lev;
	private float tunnel_lev = 0.15f;
	/// <summary>
	/// First spawns land one step past these z values; e.g. the first wagon at 20.15 + 17.075 =
	/// 37.225.
	/// </summary>
	private float train_LastZ = 20.15f;
	private float tunnel_LastZ = 20.16f;
	private float tunnel_lastZ_dynamic;
	private int[] temp;
	private int[] temp_enemy;
	private float train_x;
	private float tunnel_x;
	private float train_y;
	private float tunnel_y;
	private float train_len;
	private float tunnel_len;
	private string row;
	private float train_gen_dot;
	private float tunnel_gen_dot;
	private Vector3 train_gen;
	private Vector3 tunnel_gen;
	private bool turn;
	private int third;
	private GameObject lastTunnelBlock;
	private Rigidbody hips;
	private bool push;
	public GameObject girls;
	public GameObject ui;
	private bool lastVagon;
	/** Начало Процедуры
		Awake - вызывается при инициализации объеекта.*/
	void Awake () { 
		lastVagon = false;
	} 
	// Use this for initialization
	/** Начало Процедуры
	Start - вызывается до того, как метод Update()  вызывается первый раз .*/
	void Start () { 
		if(girls != null) {
			girls.SetActive( false );
		}
		ui.SetActive( false );
		hips = GameObject.FindGameObjectWithTag ("fall").GetComponent<Rigidbody>();
		third = 0;		
		Loc_Train.SetActive( true );		
		Level = PlayerPrefs.GetInt("Level");		
		train_len = 34.15f;
		tunnel_len = 68.32f;
		train_x = 0f;
		tunnel_x = 0f;			
		// First wagon trigger at 17.075; each later one is 34.15 further, the length of the two
		// wagons GenerateEasy adds per call.
		train_gen_dot = train_len / 2;
		train_gen = new Vector3(train_x, train_lev, train_LastZ);		
		tunnel_gen = new Vector3(tunnel_x, tunnel_lev, tunnel_LastZ);
		GenerateEasy();
		GenerateTunnelFirstTime();
		
	} 
	//Последующие генерации
	void FixedUpdate () {
		//спавн по дистанции
		//Спаун вагонов
		if(train_gen_dot - GAME_CONTROLLER.HeroTransform.position.z < 4f) {
			if(train_gen_dot > GAME_CONTROLLER.HeroTransform.position.z) {
				GenerateEasy();
				train_gen_dot += train_len;
				}
			}
		
		//спавн тоннеля туннелей
		tunnel_lastZ_dynamic = lastTunnelBlock.transform.position.z;
		if( tunnel_lastZ_dynamic - GAME_CONTROLLER.HeroTransform.position.z < 80f) {
			GenerateOtherTunnelBlocks();			
		}
		// While the body's local z is at or below -4, an impulse of 8000 along this object's
		// backward direction is applied on every step; push only limits the log to once per slip.
		if(hips.gameObject.transform.localPosition.z <= -4f) {
				if(!push) {
					print("Upal!!!");
					push = true;
				}
				hips.AddForce(-transform.forward * 8000, ForceMode.Impulse);
			} else {
				push = false;
			}
		
	}
	private void GenerateTunnelFirstTime() {
		for (int i = 0;i<4;i++) {
		tunnel_gen.z += tunnel_step;
		tunnel_LastZ += tunnel_step;
		lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, tunnel_gen, Quaternion.Euler(-90f,0,0));
		}
	}	
	private void GenerateOtherTunnelBlocks() {
		// Every third block may be a random special piece from pools 2 to 7. That needs a living
		// hero, no last wagon yet, and more than 24 units left to the finish. Failing that, a
		// plain block is laid and third is not reset, so each later block retries the special
		// slot.
		tunnel_gen.z = tunnel_lastZ_dynamic + tunnel_step;
		tunnel_LastZ = tunnel_lastZ_dynamic + tunnel_step;
		third++;
		if(third < 3) {
			lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, tunnel_gen, Quaternion.Euler(-90f,0,0));
		}else {
			if(!CollideControl.death && !lastVagon) {
				if(GAME_CONTROLLER.HeroTransform.position.z < GAME_CONTROLLER.Distance - 24f) {
					int rnd = Random.Range(2,8);			
					lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[rnd].prefab, tunnel_gen, Quaternion.Euler(-90f,0,0));
					third = 0;
				} else {
					lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, tunnel_gen, Quaternion.Euler(-90f,0f,0));
				}
			} else {
				lastTunnelBlock = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, tunnel_gen, Quaternion.Euler(-90f,0,0));
			}
		}
		}
	void GenerateEasy(){
		// Two pool-0 wagons per call until the hero's dist comes within 50 of the finish. Then one
		// pool-8 wagon once, after which lastVagon makes further calls do nothing.
		if(NewBehaviourScript.dist < GAME_CONTROLLER.Distance - 50f) {
			for (int i = 0; i < 2; i++) {
			train_gen.z += train_step;
			train_LastZ += train_step;		
			ObjectPool.Spawn(ObjectPool.instance.startupPools[0].prefab, train_gen, Quaternion.Euler(-90,0,0));
				}
		} else {
			if(!lastVagon) {
				train_gen.z += train_step;
				train_LastZ += train_step;
				ObjectPool.Spawn(ObjectPool.instance.startupPools[8].prefab, train_gen, Quaternion.Euler(-90,0,0));
				lastVagon = true;
			}
		}
	}
	
	
	//4 same vectors
	public bool V3Equal(Vector3 a, Vector3 b)
	{
	    return Vector3.SqrMagnitude(a-b) < 4f;
	    }
	//уникальный временный массив
	private int[] UnicumRandom(){
		int[] temp = new int[6];
		int[] res = new int[]{1,2,3,4,5,6};
		int u = 0;		
		// Shuffles 1 to 6 into a six-entry array, redrawing any value already taken.
		while(u < res.Length){
			int rnd = Random.Range(1,7);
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

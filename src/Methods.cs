/*
 * Static helpers used across scripts. pauseGame and resumeGame keep isPausedVar, GAME_TIMESCALE
 * and Time.timeScale in step, and _sync lets a caller wait in a coroutine until GAME_TIMESCALE
 * returns to 1. Player and Hud lookups are cached in static fields. The sound, particle,
 * counting-text and turning helpers act on whatever MonoBehaviour or component the caller passes
 * in.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Methods {
	
	public static float GAME_TIMESCALE = 1.0f;
	public static bool isSoundEnabled = true;
	public static bool isPausedVar = false;
	
	private static GameObject playerObj;
	private static HudScript hudObj;
	private static float prevTime = 0.0f;
	   
	public static int getRandomNumber(int pRange){
		return UnityEngine.Random.Range(0, pRange);
	}

   /// <summary>
   /// Integer Random.Range excludes its upper bound, so results run from pMin to pMax - 1; 3 and 7
   /// give 3, 4, 5 or 6.
   /// </summary>
   public static int getRandomNumber(int pMin, int pMax){

        int range= pMax -pMin;

        int randomIndex= UnityEngine.Random.Range(0,range);

        return pMin+ randomIndex;
    }

   public static float getPercentage( float min, float max, float current){
	  // With min 0, max 10 and current 5 this gives (0-5)/(0-10) = 0.5; values outside the range
	  // give results below 0 or above 1.
	  return ((min-current)/(min - max));
   }

   /// <summary>
   /// Equals min * (min/max)^(current/step): min 2, max 8 and step 2 give a factor of 0.25^0.5 =
   /// 0.5, so current 2 returns 0.5.
   /// </summary>
   public static float getIncrementValue( float min, float max, float current, float step){
	   float _val = Mathf.Pow (min/max, 1.0f/step); //Determine the next step value
	   float incrementValue = Mathf.Pow( _val, current);
	   return (min * incrementValue);
   }

    /// <summary>
    /// In-place Fisher–Yates shuffle: each slot, taken from the end, swaps with a random index from
    /// 0 up to itself, so every order is equally likely; the next two overloads repeat it for other
    /// element types.
    /// </summary>
    public static void Shuffle(List<GameObject> list)
    {
        System.Random rng = new System.Random();  

        int n = list.Count;  
        while (n > 1) { 
            n--;  
            int k = rng.Next(n + 1);  
            GameObject value = list[k];  
            list[k] = list[n];  
            list[n] = value;  
        }  
    }
   
    public static void Shuffle(SPData[] list)
    {
        System.Random rng = new System.Random();  

        int n = list.Length;  
        while (n > 1) { 
            n--;  
            int k = rng.Next(n + 1);  
            SPData value = list[k];  
            list[k] = list[n];  
            list[n] = value;  
        }  
    }

    public static void Shuffle(int[] list)
    {
        System.Random rng = new System.Random();  

        int n = list.Length;  
        while (n > 1) { 
            n--;  
            int k = rng.Next(n + 1);  
            int value = list[k];  
            list[k] = list[n];  
            list[n] = value;  
        }  
    }
	

	//Used to sync all pauses. Any calls to wait functions, animations, coroutines, etc.. will not occur until timescale is resumed.
	public static Coroutine _sync(MonoBehaviour onBehaviour){
			
		// StartCoroutine cannot run on an inactive GameObject, so null is returned in that case as
		// well as when the game runs at full scale.
		if(GAME_TIMESCALE == 1.0f){
			return null;
		}
		if(!onBehaviour.gameObject.activeSelf){
			return null;
		}
		return onBehaviour.StartCoroutine(PauseRoutine());
	}
	
	public static IEnumerator PauseRoutine(){
		
		while(GAME_TIMESCALE != 1.0f){
			yield return new WaitForFixedUpdate();		
		}
		yield return new WaitForEndOfFrame();	
	}

   	public static bool isPaused () {
		return isPausedVar;
   	}

  	/// <summary>
  	/// Always returns true, and a repeat call while paused changes nothing; resumeGame mirrors this
  	/// and always returns false.
  	/// </summary>
  	public static bool pauseGame () {
		if (!isPausedVar) {			
			isPausedVar  = true;
			GAME_TIMESCALE = 0.0f;
			Time.timeScale = GAME_TIMESCALE;

		}
			
		return isPausedVar;
	}

	public static bool resumeGame () {
		if (isPausedVar) {
			isPausedVar = false;

			GAME_TIMESCALE = 1.0f;
			Time.timeScale = GAME_TIMESCALE;
		}
			
		return isPausedVar;
	}

	public static float getAngle(Vector2 destVect, Vector2 startVect){

		float deltaX = destVect.x - startVect.x;
		float deltaY = destVect.y - startVect.y;
		
		float angle = Mathf.Atan2 (deltaY, deltaX); 
		return angle;

	}
	
	public static float Sign(float number){
		return( number < 0 ? -1 : (number > 0 ? 1 : 0));
	}


	public static void UpdateText(TextMesh txt, string txtStr){
		txt.text = txtStr;
	}

	public static void playSound(AudioSource sound){

		if(sound == null){
		   return;
		}

		if(!isSoundEnabled){
			return;
		}

		sound.Play ();
	}

   	public static void stopSound(AudioSource sound){
		if(sound == null){
			return;
		}

		sound.Stop();
	}
	
	public static GameObject getPlayer(){
		
		if(playerObj == null){
			// Unity's null check treats a destroyed object as null, so a destroyed cached player
			// triggers a new search; if no object has the tag, the search returns null and the
			// .gameObject access throws.
			playerObj = GameObject.FindGameObjectWithTag("Player").gameObject;
		}
		return playerObj;

	}
	
	public static HudScript getHud(){
		
		if(hudObj == null){
			
			hudObj = GameObject.FindGameObjectWithTag("Hud").gameObject.GetComponent<HudScript>();
		}
		
		return hudObj;
	}

    public static void AnimateText(MonoBehaviour mono, TextMesh txt, int from, int to, float time)
    {

        mono.StartCoroutine(animateTextCoroutine(txt, from, to, time));
    }

	public static void AnimateTextRealTime(MonoBehaviour mono, TextMesh txt, int from, int to, float time){		
		
		mono.StartCoroutine(animateTextCoroutineRealTime(txt, from, to, time));
	}
	
    private static IEnumerator animateTextCoroutine(TextMesh txt, float from, float to, float time)
    {

        // Advances with scaled time, so the count stalls while Time.timeScale is 0; counting from
        // 0 to 100 over 2 s moves 50 per second. The last line writes the exact target, and that
        // write is all that happens when from equals to.
        float speed = (to - from) / time;

        if (speed > 0)
        {
            while (from < to)
            {
                from += speed * Time.deltaTime;

                yield return null;
                txt.text = ((int)from).ToString();
                
            }
        }
        else
        {
            while (from > to)
            {
                from += speed * Time.deltaTime;
                yield return null;
                txt.text = ((int)from).ToString();
            }
        }

        txt.text = ((int)to).ToString();
    }
	
	     private static IEnumerator animateTextCoroutineRealTime(TextMesh txt, float from, float to, float time){
        
		float speed = (to - from) / time;
		float dT  = 0.0f;
		// Real time keeps the count moving while the game is paused; prevTime is one static field
		// shared by every running instance of this coroutine.
		prevTime = Time.realtimeSinceStartup;

		

		
        if (speed > 0)
        {
            while (from < to)
            {
				
				
				dT = (Time.realtimeSinceStartup - prevTime);
				prevTime = Time.realtimeSinceStartup;
                from += (speed * dT );
                
                yield return null;			
				txt.text = ((int)from).ToString();
				
				
            }
        }
        else
        {
            while (from > to)
            {
				dT = (Time.realtimeSinceStartup - prevTime);
				prevTime = Time.realtimeSinceStartup;
                from += speed * dT;
				
                yield return null;
                txt.text = ((int)from).ToString();
            }
        }

        txt.text = ((int)to).ToString();
    }

    /// <summary>
    /// Builds all 2^n - 1 non-empty, order-keeping picks of val's characters. For "abc", each step
    /// adds the previous character alone, then a copy of every entry with the current character
    /// appended, giving a, ab, b, ac, abc, bc; the last character c is added after the loop. An
    /// empty string throws on s[s.Length - 1].
    /// </summary>
    public static List<string> generateSubset(string val)
    {
        string s = val;

        List<string> subset = new List<string>();

        for (int i = 1; i < s.Length; i++)
        {
            subset.Add(""+s[i - 1]);

            List<string> tList = new List<string>();

            for (int j = 0; j < subset.Count; j++)
            {

                string temp = subset[j] + s[i];

                tList.Add(temp);
            }
            subset.AddRange(tList);

        }


       
		subset.Add(""+s[s.Length - 1]);
		subset = SelectionSort(subset);
        return subset;
    }

    /// <summary>
    /// Sorts in place by length, shortest first, and returns the same list; entries of equal length
    /// can swap, so the "abc" subsets end as a, b, c, ac, bc, ab, abc.
    /// </summary>
    public static List<string> SelectionSort(List<string> array)
    {
        for (int i = 0; i < array.Count - 1; i++)
        {
			int j, smallest = i;
            for (j = i + 1; j < array.Count; j++)
            {
                if (array[j].Length < array[smallest].Length)
                {
                    smallest = j;
                }
            }
            string temp = array[i];
            array[i] = array[smallest];
            array[smallest] = temp;
        }

        return array;
    }


	public static bool isFacing(Transform currentTransform, Transform targetTransform){

		Vector3 dirToEnemy = targetTransform.position - currentTransform.position;
		
		Vector3 directionToLook = currentTransform.forward;
		Vector3 enemyDirection = targetTransform.forward;
		
		float angle1 = Vector3.Angle(directionToLook, dirToEnemy);
		float angle2 = Vector3.Angle(enemyDirection, -dirToEnemy);
		
		// True only when each forward vector points within 5 degrees of the direction toward the
		// other transform, so the two must face each other.
		if (angle1 < 5 && angle2 < 5) {
			return true;	
		}

		return false;
	}
	public static void emitParticles(ParticleEmitter emitter, bool flag){

		if(emitter != null){
			emitter.emit = flag;
		}

	}

	public static void playParticles(ParticleSystem psys, bool flag){

		if(psys == null){
			return;
		}
		if(flag){
			psys.Play();
		}else{
			psys.Stop();
		}

	}

	public static void lookAtTarget(MonoBehaviour mono, GameObject current, GameObject target, float rotationSpeed, bool rotateY){
		mono.StartCoroutine(lookAtRoutine(current, target, rotationSpeed, rotateY));
	}

	/// <summary>
	/// Loops until the coroutine is stopped or its MonoBehaviour is disabled; curPos is read once,
	/// so the direction is measured from current's starting position. rotateY keeps only yaw, and
	/// Slerp covers rotationSpeed * deltaTime of the remaining turn each frame.
	/// </summary>
	private static IEnumerator lookAtRoutine(GameObject current, GameObject target, float rotationSpeed, bool rotateY){

		Vector3 curPos = current.transform.position;
		Vector3 targetPos = target.transform.position;



		while(true){

			yield return new WaitForEndOfFrame();		

			targetPos = target.transform.position;

			Quaternion _lookRotation = Quaternion.LookRotation((targetPos-curPos));
			Vector3 _newRotation = _lookRotation.eulerAngles;


			if(rotateY)			
				_newRotation.x = _newRotation.z = 0;



			current.transform.rotation = Quaternion.Slerp (current.transform.rotation, Quaternion.Euler (_newRotation), rotationSpeed * Time.deltaTime);
		}	



	}
	
	public static bool findEnemyInScene(string enemyName){
		
		GameObject [] _targets = GameObject.FindGameObjectsWithTag("enemy");
		
		if(_targets.Length == 0){
			return false;
		}
		
		
		for(int i = 0; i < _targets.Length; i++){
			
			// Uses a substring match, so a name of "Shark" also matches "Shark(Clone)".
			if(_targets[i].name.Contains(enemyName)){
				return true;
			}
		}
		return false;
	}
	
	public static int findTotalEnemyInScene(){
		
		GameObject [] _targets = GameObject.FindGameObjectsWithTag("enemy");
		int totalEnemy = 0;
		
		for(int i = 0; i < _targets.Length; i++){
			
			if(_targets[i].GetComponent<EnemyScript>() != null){
				totalEnemy++;
			}
		}
		return totalEnemy;
	}


}

/*
 * Highlights objects by swapping the shader on their materials to selectedShader, and restores the
 * recorded originals on deselect. Start collects the materials and their shaders into lists that
 * match by index. Selection follows OnSelectedObject, or lasts secondsToWait through
 * SelectMeForTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Selectable : MonoBehaviour {
	
	protected SceneTouchManager stm;
	protected bool isSelect;
	public float secondsToWait = 2;
	public GameObject[] objectsToReplace;
	protected List<Material> materialsToReplace = new List<Material>();
	protected Shader[] previousShaders = new Shader[0];
	public Shader selectedShader;
	protected AudioManager audioManager;
	public AudioClip onSelectAudio;
	
	void Start() {	
		materialsToReplace = new List<Material>();
		foreach(GameObject go in objectsToReplace) {
			
			Renderer renderer = go.GetComponentInChildren<Renderer>();
	        if (renderer != null && renderer.material != null) {
	        	// Renderer.material returns this renderer's own material instance, so the shader
	        	// swap does not touch other objects that share the asset.
	        	materialsToReplace.Add(renderer .material);
			}
	        SkinnedMeshRenderer skinned = go.GetComponentInChildren<SkinnedMeshRenderer>();
	        if (skinned != null && skinned.material != null) {
	        	materialsToReplace.Add(skinned.material);
			}
		}
		previousShaders = new Shader[materialsToReplace.Count];
		for (int i =0; i < materialsToReplace.Count; i++) {
			// The indexes match materialsToReplace, so UnSelectMe can restore each shader by its
			// position.
			previousShaders[i] = materialsToReplace[i].shader;
		}
		audioManager = GameObject.FindGameObjectWithTag("AudioManager").GetComponent<AudioManager>();
	}
	
	public void SelectMe() {
    	isSelect = true;
		foreach(Material material in materialsToReplace) {
        	material.shader = selectedShader;
		}
		audioManager.PlayFXAtPoint(onSelectAudio,transform.position,1);
    }
	
    public void UnSelectMe() {
    	isSelect = false;
		for(int i = 0; i < materialsToReplace.Count; i++) {
        	materialsToReplace[i].shader = previousShaders[i];
		}
    }
    
	void OnDisable () {
		
		UnSelectMe();
	}
	
	
	public void OnSelectedObject(GameObject go) {
		// The isSelect checks keep repeated notifications from replaying the sound or reapplying
		// the shaders.
		if (go == gameObject && !isSelect) {
			SelectMe();
		} else if (go != gameObject && isSelect) {
			UnSelectMe();
		}
	}
	
	public void SelectMeForTime() {
		// Restarting the named coroutine restarts the timer: with secondsToWait 2, calls at 0 and
		// at 1.5 seconds deselect at 3.5.
		StopCoroutine("WaitForTime");
		StartCoroutine("WaitForTime");
	}
	
	public IEnumerator WaitForTime() {
		SelectMe();
		yield return new WaitForSeconds(secondsToWait);
		UnSelectMe();
	}
}

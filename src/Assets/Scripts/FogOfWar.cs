/*
 * Clears fog around troops by deleting triangles from this object's mesh. Each frame it gathers
 * the objects tagged "Troop" and compares each one's ground position with each mesh vertex. Every
 * triangle that uses a vertex within range is dropped. Nothing puts triangles back, so cleared
 * areas stay cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class FogOfWar : MonoBehaviour {

	protected Mesh meshOfFog;

	public GameObject[] troops;

	public float range = 4.0f;

	void Start () {

		meshOfFog = GetComponent<MeshFilter> ().mesh;

		
	}
	
	// Update is called once per frame
	void Update () {

		troops = GameObject.FindGameObjectsWithTag ("Troop");

		for(int i = 0; i<meshOfFog.vertexCount; i++)
		{
			for(int index = 0;index<troops.Length;index++)
			{

				Vector2 posTroop = new Vector2(troops[index].transform.position.x,troops[index].transform.position.z);


				// Vertex position on the ground plane is this object's position plus the local
				// vertex times its scale, with rotation ignored; at x 10, scale 5 and vertex x 0.5
				// this gives 12.5.
				float posCenterX = gameObject.transform.position.x + meshOfFog.vertices[i].x*gameObject.transform.localScale.x;
				float posCenterZ = gameObject.transform.position.z + meshOfFog.vertices[i].z*gameObject.transform.localScale.z;
				Vector2 posVertexI = new Vector2(posCenterX,posCenterZ);



				if(Vector2.Distance(posTroop,posVertexI)<=range)
				{
					int[] triangles = GetComponent<MeshFilter>().mesh.triangles;
					List<int> triangulosSeleccionados = new List<int>();
					for (int cont = 0;cont< triangles.Length;cont+=3 )
					{
						// Keeps only triangles that do not touch vertex i.
						if(triangles[cont]!=i && triangles[cont+1]!=i && triangles[cont+2]!=i)
						{
							triangulosSeleccionados.Add(triangles[cont]);
							triangulosSeleccionados.Add(triangles[cont+1]);
							triangulosSeleccionados.Add(triangles[cont+2]);
						}
					}
					int[] triangles2 = new int[triangulosSeleccionados.Count];
	
					triangulosSeleccionados.CopyTo(triangles2);

					meshOfFog.triangles = triangles2;

					meshOfFog.RecalculateBounds();
				}
			}

		}
	}
}

/*
 * On start, picks one random mesh from figuras and gives it to every direct child's MeshFilter, so
 * all children show the same shape.
 */
using UnityEngine;
using System.Collections.Generic;

public class selectMeshRandom : MonoBehaviour {

	public List<Mesh> figuras = new List<Mesh>();
	// Use this for initialization
	void Start () {
        SetFiguras();
    }

    public void SetFiguras()
    {
        // Integer Random.Range excludes its upper bound, so valor runs from 0 to Count-1; an empty
        // list makes the index below throw once any child exists.
        int valor = Random.Range(0, figuras.Count);

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            gameObject.transform.GetChild(i).GetComponent<MeshFilter>().sharedMesh = figuras[valor];
        }
    }
}

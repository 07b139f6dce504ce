/*
 * Turns trigger contacts into pooled Cpack0, Cpack1 or Cpack2 spawns from pool "P", chosen by the
 * other object's layer and tag. The touched object is left active and nothing is scored. Fences
 * get Cpack0 alone. Trees and any layer 14 object get Cpack1 with a size-50 yellow particle.
 * Houses on layers 23 or 16, and tag K on layer 28, get Cpack2 with a size-100 yellow particle.
 */
using UnityEngine;
using PathologicalGames;

public class TrigerGold : MonoBehaviour
{
    public Transform Cpack0;
    public Transform Cpack1;
    public Transform Cpack2;
    private Transform PartikleDrewn;
    public bool Rozwalacz;

    void Start()
    {
        // The public Cpack fields are overwritten from Resources at Start, so values assigned in
        // the Inspector are replaced.
        Cpack0 = Resources.Load("Prefab/Cpack0", typeof(Transform)) as Transform;
        Cpack1 = Resources.Load("Prefab/Cpack1", typeof(Transform)) as Transform;
        Cpack2 = Resources.Load("Prefab/Cpack2", typeof(Transform)) as Transform;
        PartikleDrewn = ObiektyManager.instance.PartDrewno_;
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        // Layers 28 and 16 need the matching tag in the same test, and layer 14 accepts any tag;
        // every other combination spawns nothing.
        if (other.gameObject.layer == 23)
        {
            if (other.gameObject.tag == "Plot")
            {
                PoolManager.Pools["P"].Spawn(Cpack0, other.gameObject.transform.position, Quaternion.identity);
            }

            else
            if (other.gameObject.tag == "Tree")
            {
                PoolManager.Pools["P"].Spawn(Cpack1, other.gameObject.transform.position, Quaternion.identity);
                // The Master color and size are set before PartDSmal spawns, as in every branch
                // that spawns it.
                Master.instance.PartKol = Color.yellow;
                Master.instance.PartSize = 50;
                PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, other.gameObject.transform.position, Quaternion.identity);

            }
            else
            if (other.gameObject.tag == "Domek")
            {
                PoolManager.Pools["P"].Spawn(Cpack2, other.gameObject.transform.position, Quaternion.identity);
                Master.instance.PartKol = Color.yellow;
                Master.instance.PartSize = 100;
                PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, other.gameObject.transform.position, Quaternion.identity);
            }
        }
        else
            if (other.gameObject.layer == 28&&other.gameObject.tag == "K")
            {
                PoolManager.Pools["P"].Spawn(Cpack2, other.gameObject.transform.position, Quaternion.identity);
                Master.instance.PartKol = Color.yellow;
                Master.instance.PartSize = 100;
                PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, other.gameObject.transform.position, Quaternion.identity);
            }
            else
                if (other.gameObject.layer == 16 && other.gameObject.tag == "Domek")
                {

                    PoolManager.Pools["P"].Spawn(Cpack2, other.gameObject.transform.position, Quaternion.identity);
                    Master.instance.PartKol = Color.yellow;
                    Master.instance.PartSize = 100;
                    PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, other.gameObject.transform.position, Quaternion.identity);
                }
                else
            if (other.gameObject.layer == 14) {    
                PoolManager.Pools["P"].Spawn(Cpack1, other.gameObject.transform.position, Quaternion.identity);
                Master.instance.PartKol = Color.yellow;
                Master.instance.PartSize = 50;
                PoolManager.Pools["P"].Spawn(ObiektyManager.instance.PartDSmal, other.gameObject.transform.position, Quaternion.identity);
}
    }
}

/*
 * Pooled floating score label. On spawn it maps Master.instance.ScorePoz through viewport space
 * into GUI world space and shows the amount with a plus sign. It then drifts upward for 30 frames
 * and despawns to the GUI pool.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class Score : MonoBehaviour {

    public Transform trans;

    public Camera worldCamera;
    public Camera guiCamera;

    public UILabel ScoreLabel;

    public Vector3 Target;


    void OnSpawned()
    {
        // A null trans marks this pooled instance's first spawn; cameras and scale are cached only
        // then.
        if (trans == null)
        {
            trans = transform;
            worldCamera = Master.instance.Kamera2d;
            guiCamera = Master.instance.KameraGui;

            trans.localScale = new Vector3(1, 1, 1);
        }

        Vector3 pos = worldCamera.WorldToViewportPoint(Master.instance.ScorePoz); // world postion to target to world viewport point
        pos = guiCamera.ViewportToWorldPoint(pos); // to gui viewport position

        trans.position = new Vector3(pos.x, pos.y, 0);
        Target = trans.position;
        ScoreLabel.text = "+" + Master.instance.ScoreAmount;
        
        StartCoroutine(KoniecE());
    }

    IEnumerator KoniecE()
    {
        int klatki = 30;

        while (klatki > 0)
        {
            // The factor 1.5·deltaTime closes about 2.5% of the gap per frame at 60 fps, so 30
            // frames cover roughly half of the 50-unit rise.
            trans.position = Vector3.Lerp(trans.position, new Vector3(Target.x, Target.y + 50, 0), (1.5F) * Time.deltaTime);
            yield return new WaitForEndOfFrame();
            klatki--;
        }

        PoolManager.Pools["GUI"].Despawn(trans);
    }

}

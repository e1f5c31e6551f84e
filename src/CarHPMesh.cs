/*
 * Breaks a car model into physics-driven parts and puts them back as its HP changes. Awake
 * collects every Rigidbody under Body/UpDown/Anim/Meshs, flattens those parts under the Meshs
 * transform, and saves each part's resting local pose. ActiveMesh then takes the range of part
 * indices between the previous and current values. On the owning client it launches or reassembles
 * those parts with physics and tweens. On other clients it only hides or shows them.
 */
using UnityEngine;
using DG.Tweening;
using Photon;

public class CarHPMesh : Photon.MonoBehaviour {
    private int meshCount;

    private Transform carMeshs;
    private Rigidbody[] _rigidBodys;
    private Transform[] meshs;
    private Collider[] colliders;
    private Vector3[] sourPos;
    private Quaternion[] sourRot;

    private void Awake()
    {
        // The child path is fixed, so a car prefab without Body/UpDown/Anim/Meshs fails here.
        carMeshs = transform.FindChild("Body").FindChild("UpDown").FindChild("Anim").FindChild("Meshs");
        _rigidBodys = carMeshs.GetComponentsInChildren<Rigidbody>();
        // meshs, colliders, sourPos and sourRot all share the index order of _rigidBodys, so index
        // i always refers to the same part.
        meshs = new Transform[_rigidBodys.Length];
        for (int i = 0; i < meshs.Length; i++)
        {
            meshs[i] = _rigidBodys[i].transform;
        }
        colliders = new Collider[_rigidBodys.Length];
        for (int i = 0; i< colliders.Length; i++)
        {
            colliders[i] = _rigidBodys[i].GetComponent<Collider>();
        }
        // Init must run before the poses are saved, because it reparents every part directly under
        // carMeshs and so changes their local coordinates.
        Init();
        sourPos = new Vector3[_rigidBodys.Length];
        sourRot = new Quaternion[_rigidBodys.Length];
        for (int i = 0; i < sourPos.Length; i++)
        {
            // Saves each part's resting local pose after Init has put it straight under carMeshs,
            // where RestoreOneMesh returns it.
            sourPos[i] = meshs[i].localPosition;
            sourRot[i] = meshs[i].localRotation;
        }
        // Equals the number of Rigidbody parts, which gives callers the index range that
        // ActiveMesh accepts.
        MeshCount = meshs.Length;
    }

    public void ActiveMesh(int preIdx, int nowIdx)
    {
        // The range is half-open: preIdx 2 and nowIdx 5 explode parts 2, 3 and 4, and reversing
        // the arguments restores the same three parts. Equal indices do nothing.
        if (preIdx < nowIdx)
        {
            for (int i = preIdx; i < nowIdx; i++)
            {
                if (photonView.isMine)
                {
                    ExplosionOneMesh(i);
                }
                else
                {
                    JustExpOneMesh(i);
                }
            }
        }
        else if (preIdx > nowIdx)
        {
            for(int i = nowIdx; i< preIdx; i++)
            {
                if (photonView.isMine)
                {
                    RestoreOneMesh(i);
                }
                else
                {
                    JustRestoreOneMesh(i);
                }
                
            }
        }
    }

    public void Reset()
    {
        // Unity reports destroyed objects as null, so a second call returns here instead of
        // destroying the same parts again.
        if (meshs[0] == null) return;
        for(int i = 0; i < meshs.Length; i++)
        {
            Destroy(meshs[i].gameObject);
        }
    }

    #region 메쉬 폭발
    private void ExplosionOneMesh(int idx)
    {
        // Kills any restore tween still running on this part's transform, so it cannot pull the
        // part back while it flies.
        DOTween.Kill(meshs[idx]);
        _rigidBodys[idx].isKinematic = false;
        _rigidBodys[idx].useGravity = true;
        // The integer Random.Range excludes its maximum, so x is -2..1, y is 1..4 and z is 3..5.
        // The impulse is scaled by 10 in a Photon room and by 5 otherwise.
        Vector3 forceDir = new Vector3(Random.Range(-2, 2), Random.Range(1, 5), Random.Range(3, 6));
        float force = PhotonNetwork.inRoom ? 10 : 5;
        _rigidBodys[idx].AddForce(forceDir * force, ForceMode.Impulse);
        colliders[idx].isTrigger = false;
        // Detaching to the scene root lets the part fall freely instead of following the moving
        // car.
        meshs[idx].SetParent(null);

    }

    /// <summary>
    /// Remote copies only hide the part, with no physics, so explosion physics runs on the owner
    /// only.
    /// </summary>
    private void JustExpOneMesh(int idx)
    {
        meshs[idx].gameObject.SetActive(false);
    }
    #endregion

    #region 메쉬 복구
    private void RestoreOneMesh(int idx)
    {
        colliders[idx].isTrigger = true;
        // SetParent keeps the world position by default, so the part starts from where it landed
        // and the tween below slides it home over one second.
        meshs[idx].SetParent(carMeshs);
        _rigidBodys[idx].isKinematic = true;
        _rigidBodys[idx].useGravity = false;
        meshs[idx].DOLocalMove(sourPos[idx], 1).OnComplete(Complete);
        // Rotation and scale snap back at once. Only the position is animated.
        meshs[idx].localRotation = sourRot[idx];
        meshs[idx].localScale = Vector3.one;
    }

    private void JustRestoreOneMesh(int idx)
    {
        meshs[idx].gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs once per restored part, when its return tween finishes.
    /// </summary>
    private void Complete()
    {
        SoundManager.instance.PlaySfx(6);
    }

    #endregion

    private void Init()
    {
        for(int i = 0; i< _rigidBodys.Length; i++)
        {
            _rigidBodys[i].isKinematic = true;
            _rigidBodys[i].useGravity = false;
            colliders[i].isTrigger = true;
            // Flattens nested parts so each one's saved local pose is relative to carMeshs.
            meshs[i].SetParent(carMeshs);
        }
    }

    public int MeshCount { get => meshCount; set => meshCount = value; }
}

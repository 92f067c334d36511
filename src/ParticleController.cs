/*
 * Each ParticleClass entry spawns particles and plays sounds once when this object's Animator
 * enters a state with its Tag. Entries stay spent until an "Idle" tagged state re-arms them all.
 * Coroutines live on this component, so disabling it stops pending spawns.
 */
using UnityEngine;
using System.Collections;

public class ParticleController : MonoBehaviour {
    public ParticleClass[] Particles;

    private Transform _parentTrans;
    private Animator _animator;

    private bool _reset;

    void Start() {
        _parentTrans = GetComponent<Transform>();
        _animator = GetComponent<Animator>();
    }

    public void Update() {

        foreach (ParticleClass target in Particles) {
            // InstantiateParticle sets Activated before its first yield, so it is already true
            // when StartCoroutine returns and the entry cannot fire twice.
            if (target.Activated)
                continue;

            if (!_animator.GetCurrentAnimatorStateInfo(0).IsTag(target.Tag))
                continue;

            _reset = false;
            StartCoroutine(target.InstantiateParticle(_parentTrans));
            StartCoroutine(target.PlaySound());
        }

        // Re-arms once per Idle visit; any firing clears _reset, so the next Idle re-arms again.
        if (!_animator.GetCurrentAnimatorStateInfo(0).IsTag("Idle") || _reset)
            return;
            
        foreach (ParticleClass target in Particles) {
            target.Activated = false;
        }
        _reset = true;
    }

    [System.Serializable]
    public class ParticleClass {
        public string Tag;
        public AudioClip Sound;
        public float SoundDelayTime;
        public int HowManySounds = 1;
        public float TimeBetweenSounds = 1f;

        public GameObject ParticlePrefab;
        public float DelayTime;
        public int HowMany = 1;
        public float TimeBetween = 1f;
        public Transform TransPosition;
        public float RandomPositionValue;

        [HideInInspector]
        public bool Activated;

        /// <summary>
        /// With DelayTime 0.5, HowMany 3 and TimeBetween 1, spawns come at 0.5s, 1.5s and 2.5s,
        /// each offset in x and y by up to RandomPositionValue, z unchanged. Instances are not
        /// parented.
        /// </summary>
        public IEnumerator InstantiateParticle(Transform parentTransform) {
            Activated = true;
            yield return new WaitForSeconds(DelayTime);
            for (int i = 0; i < HowMany; i++) {
                GameObject particle = (GameObject) GameObject.Instantiate(ParticlePrefab);
                particle.transform.localRotation = TransPosition.localRotation;
                particle.transform.position = new Vector3(TransPosition.position.x + 
                    Random.Range(-RandomPositionValue, RandomPositionValue), TransPosition.position.y +
                    Random.Range(-RandomPositionValue, RandomPositionValue), TransPosition.position.z);
                yield return new WaitForSeconds(TimeBetween);
            }
        }

        public IEnumerator PlaySound() {
            yield return new WaitForSeconds(SoundDelayTime);
            // A null Sound still waits out each interval, so timing stays the same; playing at the
            // main camera keeps volume independent of this object's position.
            for (int i = 0; i < HowManySounds; i++) {
                if (Sound != null)
                    AudioSource.PlayClipAtPoint(Sound, Camera.main.transform.position);
                yield return new WaitForSeconds(TimeBetweenSounds);
            }
        }
    }
}

using UnityEngine;

public class DynamicGrass : MonoBehaviour
{
    public GameObject grassShardParticles;
    public float pushAmount = 1f;
    public float randomAmount = 10f;

    //this is the spring coef. The larger the value, the
    //more "bouncy" the movement becomes
    public float stiffness = 0.01f;

    //the constant for the dampening
    public float dampening = 0.95f;

    //just a variable to track the amount of time that
    //needs to pass before the components stops processing
    private float timeToRelax = 3f;

    //a little variable to aid with our time since the last push
    private float elapsedTime { get { return Time.time - lastPushTime; } }

    //a vector two to track the current delta that is
    //the current ending displacement from our bush
    private Vector2 currentDelta = Vector2.zero;

    //another vector two to track the current delta speed
    private Vector2 currentDeltaSpeed = Vector2.zero;

    private MeshFilter meshFilter;

    private float lastPushTime;
    private Vector3[] startVertices;
    
    private bool animating;

    private void Start()
    {
        meshFilter = GetComponent<MeshFilter>();

        //create a new array of vector3s and copy our verts
        startVertices = new Vector3[meshFilter.mesh.vertices.Length];


        startVertices[0] = meshFilter.mesh.vertices[0];
        startVertices[1] = meshFilter.mesh.vertices[1];
        startVertices[2] = meshFilter.mesh.vertices[2];
        startVertices[3] = meshFilter.mesh.vertices[3];
    }

    private void Update()
    {
        if (animating)
        {
            // Springs for three seconds after the last push, then snaps back to rest.
            if (elapsedTime < timeToRelax)
            {
                IntegrateDelta();
                UpdateMesh();
            }
            else
            {
                animating = false;
                currentDelta = Vector2.zero;
                currentDeltaSpeed = Vector2.zero;
                UpdateMesh();
            }
        }
    }

    private void IntegrateDelta()
    {
        //newDeltaSpeed = deltaSpeed - (delta * stiffness * time)/mass
        //newDeltaSpeed = newDeltaSpeed * dampening

        //(note that "mass" is left out because we can leave it out)
        currentDeltaSpeed -= currentDelta * stiffness * Time.deltaTime / 0.03f;
        currentDeltaSpeed *= dampening;

        //newDelta = delta + time * deltaSpeed
        currentDelta += Time.deltaTime * currentDeltaSpeed;
    }

    private void UpdateMesh()
    {
        Vector3[] verts = new Vector3[meshFilter.mesh.vertices.Length];

        verts[0] = startVertices[0];
        // Only vertices 1 and 3 move, so one edge of the quad sways while the other stays put.
        verts[1] = startVertices[1] + (Vector3)currentDelta;
        verts[2] = startVertices[2];
        verts[3] = startVertices[3] + (Vector3)currentDelta;

        meshFilter.mesh.vertices = verts;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        PushBush();
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        PushBush();
    }

    private void PushBush()
    {
        //set our animating state, reset our last push time
        animating = true;
        lastPushTime = Time.time;


        //the heros velocity modified by a constant
        Vector2 playerVelocity = new Vector2(Hero.instance.character.Velocity.x, Hero.instance.character.Velocity.y * 0.25f);

        //update the current delta speed based on the player
        //velocity and a random value
        currentDeltaSpeed += (UnityEngine.Random.insideUnitCircle * randomAmount) + (playerVelocity * pushAmount);

    }

    private void OnDamage(Damage sender)
    {
        // Reports the cut to the parent's progress manager, if it has one.
        MilestoneProgressionManager progressManager = transform.parent.GetComponent<MilestoneProgressionManager>();
        if (progressManager != null)
        {
            progressManager.Progress();
        }

        Destroy(gameObject);

        Instantiate(grassShardParticles, transform.position, Quaternion.identity);
    }
}

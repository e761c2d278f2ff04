using UnityEngine;

public class BlockLayer : MonoBehaviour {

	private static BlockLayer m_instance;

	void Start()
	{
		// Only the most recently started layer is tracked, so after two Show calls Remove destroys
		// just one of them.
		m_instance = this;
	}

	public static void Show()
	{
		Instantiate<BlockLayer> (Resources.Load<BlockLayer>("BlockLayer"));
	}
	public static void Remove(float delay = 0)
	{
		if(m_instance){
			if(delay>0){
				// Dispose is found by name through Invoke, so renaming the method silently stops
				// delayed removal.
				m_instance.Invoke("Dispose",delay);
			}else{
				m_instance.Dispose ();
			}
		}
	}
	public void Dispose()
	{
		Destroy (m_instance.gameObject);
		m_instance = null;
	}
}

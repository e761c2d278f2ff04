using UnityEngine;

public class BlockLayer : MonoBehaviour {

	private static BlockLayer m_instance;

	void Awake()
	{
		// Only the most recently shown layer is tracked, so after two Show calls Remove destroys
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
		Destroy (gameObject);
		if (m_instance == this)
		{
			m_instance = null;
		}
	}
}

/// <summary>
/// Pair of two values
/// </summary>
public class Pair<T0, T1> {
		public T0 First{
			get{ return first;}
			private set{ first = value;}
		}
		public T1 Second{
			get{ return second;}
			private set{ second = value;}
		}
		   private T0 first;
       private T1 second;
       /// <summary>
       /// Internal, so code outside this assembly creates pairs through PairFactory.Create; private
       /// setters keep both values fixed after construction.
       /// </summary>
       internal Pair(T0 first, T1 second) {
           this.First = first;
           this.Second = second;
       }
	}
	
public static class PairFactory
{
	/// <summary>
	/// Creates a pair of two values
	/// </summary>
	public static Pair<T0, T1> Create<T0, T1>(T0 p_xKey, T1 p_xValue) { return new Pair<T0, T1>(p_xKey, p_xValue); }
 }

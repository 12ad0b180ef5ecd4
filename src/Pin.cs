/*
 * An empty class with only a default constructor.
 */
using System.IO.Ports;
using System.Windows.Forms;

namespace ElraRex
{
    class Pin
    {

		public 
		Pin()
		{

		}
    }
}

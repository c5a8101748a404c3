using System;
using System.IO.Ports;
using System.Text;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// 客显显示类型 (value = the lamp number of the ESC s command)
    /// </summary>
    public enum CustomerDispiayType
    {
        Total = 2,  //总计
        Recive = 3, //收款
        Change = 4  //找零
    }

    /// <summary>
    /// 客显 (pole display on a serial port)
    /// </summary>
    public class CustomerDisplay
    {
        private SerialPort serialPort;
        private CustomerDispiayType dispiayType = CustomerDispiayType.Total;

        public CustomerDisplay()
        {
            serialPort = new SerialPort();
        }

        public CustomerDisplay(string portName, int baudRate, string stopBits, int dataBits)
        {
            serialPort = new SerialPort(portName, baudRate, Parity.None, dataBits, (StopBits)Enum.Parse(typeof(StopBits), stopBits));
        }

        public CustomerDispiayType DispiayType
        {
            get { return dispiayType; }
            set { dispiayType = value; }
        }

        /// <summary>
        /// 显示数据: ESC s n lights the lamp, ESC Q A data CR shows the number
        /// </summary>
        public void DisplayData(string data)
        {
            // Callers do not catch: a missing or busy port leaves the display as it is.
            try
            {
                serialPort.Open();
                serialPort.Write("\x1B" + "s" + ((int)dispiayType).ToString());
                serialPort.Write("\x1B" + "QA" + data + "\r");
            }
            catch (Exception)
            {
            }
            finally
            {
                serialPort.Close();
            }
        }
    }
}

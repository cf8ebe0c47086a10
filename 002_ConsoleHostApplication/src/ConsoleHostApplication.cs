/*
 * Hosts two WCF services that take messages with any action and print each one to the console as
 * indented XML, in red for faults and yellow otherwise. The request-reply service prints each
 * message and then throws, so no reply is built; the one-way service only prints. Main opens both
 * hosts, waits for a line of input, and closes whichever hosts were created.
 */
using System;
using System.Text;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;

namespace ConsoleHostApplication
{
    public class Tester : IGenericContract
    {
        public System.ServiceModel.Channels.Message ProcessMessage(System.ServiceModel.Channels.Message message)
        {

            ShowMessage(message);
            // Printing happens before the throw, so every request is logged even though no
            // response is returned.
            throw new NotSupportedException("The response message is not supported");
        }

        public static void ShowMessage(Message message)
        {
            // Buffering lets a readable copy be written out; Int32.MaxValue sets the largest
            // buffer size allowed.
            using (MessageBuffer mb = message.CreateBufferedCopy(Int32.MaxValue))
            {

                Message copy = mb.CreateMessage();

                Console.ForegroundColor = (copy.IsFault ? ConsoleColor.Red : ConsoleColor.Yellow);

                StringBuilder sb = new StringBuilder();
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.OmitXmlDeclaration = true;
                settings.Indent = true;
                using (XmlWriter w = XmlWriter.Create(sb, settings))
                {
                    copy.WriteMessage(w);
                    w.Flush();
                }
                Console.WriteLine(sb.ToString());
                // Restores the default color so later console output is not tinted.
                Console.ResetColor();
            }
        }
    }

    public class Tester2 : IGenericOneWayContract
    {
        public void ProcessMessage(Message message)
        {
            Tester.ShowMessage(message);
        }
    }

    [ServiceContract(Namespace = "urn:example.esb/2008/04")]
    public interface IGenericContract
    {
        /// <summary>
        /// An Action of "*" routes messages with any action to this one operation.
        /// </summary>
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message ProcessMessage(Message message);
    }
    [ServiceContract(Namespace = "urn:example.esb/2008/04")]
    public interface IGenericOneWayContract
    {
        [OperationContract(Action = "*", IsOneWay = true)]
        void ProcessMessage(Message message);
    }

    class Program
    {
        static void Main(string[] args)
        {
            ServiceHost host = null;
            ServiceHost host2 = null;
            try
            {
                try
                {
                    host = new ServiceHost(typeof(Tester));
                    host2 = new ServiceHost(typeof(Tester2));
                    host.Open();
                    host2.Open();

                    Console.WriteLine("Press any key to exist ...");
                    // Both hosts keep listening until a line is entered.
                    Console.ReadLine();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    Console.ReadLine();
                }
            }
            finally
            {
                // A constructor may throw before both hosts exist, so each one is checked before
                // closing.
                if (host != null)
                    host.Close();
                if (host2 != null)
                    host2.Close();
            }
        }
    }
}

/*
 * Defines the message envelope passed through the communication layer, along with its text-based
 * byte form. ToBytes joins the id, direction, class, method, parameter type name and parameter
 * text with a fixed separator and encodes the result as UTF-8. FromBytes splits on the same
 * separator and rebuilds the parameters through StringToObject.GetObject from the type name and
 * text. A round trip therefore relies on the parameter's ToString giving text that GetObject can
 * read back for that type. The response classes in this namespace override ToString to produce
 * JSON.
 */
using System;
using System.Text;

#region 说明
//描述：通信层的消息定义    
#endregion

namespace quaravel.IntegratedMarketing.GenericMessage
{
    /// <summary>
    /// 描述消息的结构
    /// </summary>
    [Serializable]
    public class MessageBase
    {
        #region 属性
        /// <summary>
        /// 该消息的唯一标识
        /// </summary>
        public Guid MessageId { get; set; }

        /// <summary>
        /// 消息传输的方向
        /// </summary>
        public string Direction { get; set; }

        /// <summary>
        /// 所执行的类
        /// </summary>
        public string Class { get; set; }

        /// <summary>
        /// 执行的方法 
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// 方法的参数
        /// </summary>
        public object Parameters { get; set; }

        /// <summary>
        /// Separates the six fields. Any field that contains this exact text adds an extra split
        /// and shifts the fields that FromBytes reads.
        /// </summary>
        const string SeparateStr = "[\\MsgBase_fgf/]";          //分隔符
        #endregion


        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public MessageBase()
        {
            MessageId = Guid.NewGuid();
            // The two constructors without an id create a new id and use direction S.
            Direction = "S";
            Class = "";
            Method = "";
            Parameters = null;
        }

        /// <summary>
        /// 发送方消息体构造函数
        /// </summary>
        /// <param name="c">执行的对象</param>
        /// <param name="m">方法</param>
        /// <param name="p">参数</param>
        public MessageBase(string c, string m, object p)
        {
            MessageId = Guid.NewGuid();
            Direction = "S";
            Class = c;
            Method = m;
            Parameters = p;
        }

        /// <summary>
        /// 接收方消息体构造函数
        /// </summary>
        /// <param name="MessageID"></param>
        /// <param name="c"></param>
        /// <param name="m"></param>
        /// <param name="p"></param>
        public MessageBase(Guid MessageID, string c, string m, object p)
        {
            // The receiver-side constructor reuses the given id instead of creating a new one and
            // marks the direction R.
            MessageId = MessageID;
            Direction = "R";
            Class = c;
            Method = m;
            Parameters = p;
        }

        /// <summary>
        /// 把当前对象转化成字节流
        /// </summary>
        /// <returns></returns>
        public virtual byte[] ToBytes()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(this.MessageId.ToString());
            sb.Append(SeparateStr);
            sb.Append(this.Direction);
            sb.Append(SeparateStr);
            sb.Append(this.Class);
            sb.Append(SeparateStr);
            sb.Append(this.Method);
            sb.Append(SeparateStr);
            // A null Parameters is written as the text null for both type name and value, so the
            // output always has six fields.
            if (this.Parameters != null)
            {
                sb.Append(this.Parameters.GetType().FullName);
                sb.Append(SeparateStr);
                sb.Append(this.Parameters.ToString());
            }
            else
            {
                sb.Append("null");
                sb.Append(SeparateStr);
                sb.Append("null");
            }

            System.Text.Encoding enc = System.Text.Encoding.UTF8;
            return enc.GetBytes(sb.ToString());
        }

        /// <summary>
        /// 将字节流转换成为当前对象
        /// </summary>
        /// <param name="Bytes"></param>
        /// <returns></returns>
        public static MessageBase FromBytes(byte[] Bytes)
        {
            try
            {
                MessageBase mb = new MessageBase();
                System.Text.Encoding enc = System.Text.Encoding.UTF8;
                string strMsg = enc.GetString(Bytes);

                string[] result = strMsg.Split(new string[] { SeparateStr }, StringSplitOptions.None);

                // The field order must match ToBytes: id, direction, class, method, type name,
                // value.
                mb.MessageId = (Guid)StringToObject.GetObject(typeof(Guid).FullName, result[0]);
                mb.Direction = result[1];
                mb.Class = result[2];
                mb.Method = result[3];
                mb.Parameters = StringToObject.GetObject(result[4], result[5]);

                return mb;
            }
            catch
            {
                // Any failure, such as fewer than six fields or an id that cannot be read, returns
                // a blank message with a new id and direction S instead of throwing. Its Class and
                // Method are empty.
                return new MessageBase();
            }
        }
        #endregion
    }
}

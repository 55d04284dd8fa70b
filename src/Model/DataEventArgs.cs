/*
 * Event arguments that carry a single value of any type, set once.
 */
using System;

namespace com.renranex.MoneyMessage.OutlookAddin.Model
{
    public class DataEventArgs<T> : EventArgs
    {
        public DataEventArgs(T data)
        {
            Data = data;
        }

        public T Data { get; }
    }
}

/*
 * Pairs a hashtable of prop data with a time; the props constructor stamps local now, while the
 * empty one leaves defaults.
 */
using System.Collections;
using System;

public class DecorationPropsSerializer
{
    public Hashtable propsData { get; set; }
    public DateTime appPauseTime { get; set; }

    public DecorationPropsSerializer()
    {

    }

    public DecorationPropsSerializer(Hashtable props)
    {
        propsData = props;
        appPauseTime = System.DateTime.Now;
    }
}

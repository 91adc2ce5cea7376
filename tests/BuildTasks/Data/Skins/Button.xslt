<?xml version="1.0" encoding="utf-8"?>
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <!--/// <template name="tplButton">
      /// <summary>Draws a button.</summary>
      /// <param name="strText">The button text.</param>
      /// </template>-->
  <xsl:template name="tplButton">
    <xsl:param name="strText"/>
    <div class="Button" onclick="Button_Click(event)">
      <xsl:value-of select="$strText"/>
      <xsl:call-template name="tplIcon"/>
    </div>
  </xsl:template>

  <!--/// <template name="tplIcon">
      /// <summary>Draws the icon of a button.</summary>
      /// </template>-->
  <xsl:template name="tplIcon">
    <img src="[Skin.Icon]" alt="[Context.Title]"/>
  </xsl:template>
</xsl:stylesheet>
